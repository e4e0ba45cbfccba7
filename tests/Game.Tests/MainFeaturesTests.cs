/*
 * Exercises quests, inbox, shop, player name, local notifications, achievements and server cheats
 * on the running game, mostly by dispatching its request signals and waiting over frames for the
 * matching confirm signals. Ask, WinBattle, Packages and Buy each register a one-time listener
 * before they dispatch, so an answer given during the dispatch is not missed, then poll with a
 * limit and fail with a message if no answer comes. The fixture is shared, so state carries over
 * between tests: quests, mail and currency are read before each action and compared afterwards.
 * The purchase test restores the store hook and removes its dialog listener in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.achievements;
using com.elroria.actionRTS.contexts.main.achievements.controller.services;
using com.elroria.actionRTS.contexts.main.achievements.view.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.notifications.controller.commands;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals;
using com.elroria.actionRTS.contexts.main.notifications.model.dao;
using com.elroria.actionRTS.contexts.main.notifications.model.localData;
using com.elroria.actionRTS.contexts.main.playername.controller.signals;
using com.elroria.actionRTS.contexts.main.playername.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.playername.view.signals;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities;
using com.elroria.network.enums;
using Core.Payment;
using Core.PushNotifications;
using strange.extensions.signal.impl;
using Xunit;

namespace Game.Tests {
    /// <summary>Quests, mail, shop, name, notifications, achievements and cheats, played through the running game.</summary>
    [Collection("game")]
    public class MainFeaturesTests {
        /// <summary>
        /// Content ids that are compared with the game's quest, level and reward data; they must
        /// match the data the fixture boots with.
        /// </summary>
        private const int FirstVictoryQuest = 123000001, NameQuest = 123000003, FirstVictoryLevel = 115001002, Level1 = 115001001, PlayerXp = 101003001;
        private readonly GameFixture game;
        public MainFeaturesTests(GameFixture game) { this.game = game; }

        /// <summary>
        /// Fetched from the entity service on every access, so each read sees the player as it is
        /// at that moment.
        /// </summary>
        private PlayerEntity Player { get { return game.Get<IGameEntityService>().GetOwnPlayer(); } }

        /// <summary>Dispatches a request signal and waits for its confirm signal's answer.</summary>
        private static (T vo, CommandStatusEnum status) Ask<T>(Signal<T, CommandStatusEnum> confirm, Action dispatch) {
            T vo = default(T);
            // Nullable, so "no answer yet" is distinct from any real status value, including the
            // enum's default.
            CommandStatusEnum? status = null;
            // Registered before the dispatch, so an answer sent during the dispatch is still
            // caught; AddOnce removes the listener after that one answer.
            confirm.AddOnce((v, s) => { vo = v; status = s; });
            dispatch();
            Assert.True(Frames.Until(() => status != null, 15), "no answer on " + confirm.GetType().Name);
            // status.Value is reached only after the wait has confirmed that an answer arrived.
            return (vo, status.Value);
        }

        /// <summary>Runs a line on the game's debug console and waits for what it should do.</summary>
        private static void Console(string line, Func<bool> done) {
            Host.Program.Run("console " + line);
            // Fails if done does not hold within 15, because the console line may take effect only
            // after a server round trip.
            Assert.True(Frames.Until(done, 15), "console " + line + " did not take effect");
        }

        /// <summary>A won battle on a saga level (one spawn, an attack on each target), synced as a battle's end syncs it.</summary>
        private BattleSyncConfirmVo WinBattle(int level, params long[] targets) {
            IInboxService inbox = game.Get<IInboxService>();
            // The mail count before the battle is how the new battle report is detected below.
            int mails = inbox.GetAllMessages().Count;
            // The player must own at least one unit; that unit both spawns and attacks.
            long unit = Player.Units[0].GameEntityToken.ElementId;
            // BattleId keeps the low 16 bits of TickCount, so it falls in 0..65535 and differs
            // between calls made at different ticks.
            BattleLogLocalData battle = new BattleLogLocalData { BattleId = Environment.TickCount & 0xffff, SagaMapLevelId = level, BattleType = (int)BattleType.Pve };
            battle.Actions.Add(new BattleActionLogLocalData { ActionType = (int)BattleActionType.UNIT_SPAWN, UnitId = unit });
            // With no targets, DefaultIfEmpty yields a single 0, so every battle logs at least one
            // attack, aimed at target 0.
            foreach (long target in targets.DefaultIfEmpty())
                battle.Actions.Add(new BattleActionLogLocalData { ActionType = (int)BattleActionType.UNIT_ATTACK, UnitId = unit, TargetId = target });
            BattleSyncConfirmVo synced = null;
            // Listens before dispatching, as Ask does; the status is ignored and only the answer
            // object is kept.
            game.Get<BattleSyncConfirmSignal>().AddOnce((vo, status) => synced = vo);
            game.Get<PveBattleSyncSignal>().Dispatch(battle, false);
            // Waits for both the sync answer and a new inbox message, so the report exists before
            // callers look it up.
            Assert.True(Frames.Until(() => synced != null && game.Get<IInboxService>().GetAllMessages().Count > mails, 15), "no battle report");
            return synced;
        }

        /// <summary>The push notification stand-in behind the game's notification service.</summary>
        private DeviceNotifications Device {
            get {
                INotificationService service = game.Get<INotificationService>();
                // Reflection reads the service's private "device" field; the cast fails if that
                // field holds another type.
                return (DeviceNotifications)service.GetType().GetField("device", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            }
        }

        /// <summary>The shop's packages as the hard-currency shop service gets them (server list, store prices).</summary>
        private IGamePaymentPackage[] Packages() {
            IGamePaymentPackage[] packages = null;
            // A null list becomes an empty array, so null keeps meaning "no answer yet" for the
            // wait below; the error argument is not used.
            game.Get<GetPaymentPackageListConfirmSignal>().AddOnce((list, error) => packages = list ?? new IGamePaymentPackage[0]);
            // Only starts the request; the list arrives later through the confirm signal above.
            game.Get<IHardCurrencyShopService>().GetProductInfoAsync();
            Assert.True(Frames.Until(() => packages != null, 15), "no package list");
            return packages;
        }

        private bool Buy(string product) {
            // Null until the confirm signal answers; the answer is a plain success flag.
            bool? bought = null;
            game.Get<BuyHardCurrencyPackageConfirmSignal>().AddOnce(ok => bought = ok);
            game.Get<BuyHardCurrencyPackageSignal>().Dispatch(product);
            Assert.True(Frames.Until(() => bought != null, 15), "no purchase answer");
            return bought.Value;
        }

        // ---- the jobs

        [Fact]
        public void CollectingACompletedQuestPaysItsReward() {
            Assert.True(game.Started);
            IQuestService quests = game.Get<IQuestService>();
            // Both levels are won, Level1 first, only when an earlier test in the shared game has
            // not already completed the quest.
            if (quests.GetQuest(FirstVictoryQuest) == null || !quests.GetQuest(FirstVictoryQuest).IsComplete) { WinBattle(Level1); WinBattle(FirstVictoryLevel); }
            Assert.True(Frames.Until(() => quests.GetQuest(FirstVictoryQuest) != null && quests.GetQuest(FirstVictoryQuest).IsComplete, 10));
            long before = Player.GetHardCurrency();
            (CollectQuestRewardsConfirmVO vo, CommandStatusEnum status) = Ask(game.Get<CollectQuestRewardsConfirmSignal>(),
                () => game.Get<CollectQuestRewardsSignal>().Dispatch(new CollectQuestRewardsVO { QuestId = FirstVictoryQuest }));
            Assert.Equal(CommandStatusEnum.Success, status);
            // Collecting adds exactly 10 hard currency.
            Assert.Equal(before + 10, Player.GetHardCurrency());
            // A collected quest is removed from the service, which is why the earlier check looks
            // for a missing or incomplete quest.
            Assert.Null(quests.GetQuest(FirstVictoryQuest));
        }

        /// <summary>The server's stars follow the level's map: the headquarters (map object 3) alone earn one star and the
        /// level's rewards; the two towers as well earn three (the map's rating object can't be destroyed, so it counts)
        /// and the three-star rewards.</summary>
        [Fact]
        public void AWonBattleEarnsTheStarsOfTheMapConditionsItsAttacksMet() {
            Assert.True(game.Started);
            // Single fails unless the rewards hold exactly one player XP entry. Target 3 alone
            // pays 10 XP; targets 1, 2 and 3 pay 15.
            Assert.Equal(10, WinBattle(Level1, 3).Rewards.Single(r => r.RewardId == PlayerXp).Amount);
            Assert.Equal(15, WinBattle(Level1, 1, 2, 3).Rewards.Single(r => r.RewardId == PlayerXp).Amount);
        }

        [Fact]
        public void ABattleReportIsReadAndDeletedFromTheInbox() {
            Assert.True(game.Started);
            WinBattle(Level1);
            IInboxService inbox = game.Get<IInboxService>();
            // The highest id is taken to be the report just added.
            int id = inbox.GetAllMessages().Max(m => m.Id);
            // A new report starts unread; fetching its battle log info below marks it both read
            // and fetched.
            Assert.False(inbox.GetMessage(id).IsRead);
            (_, CommandStatusEnum readStatus) = Ask(game.Get<GetBattleLogMessageInfoConfirmSignal>(),
                () => game.Get<GetBattleLogMessageInfoSignal>().Dispatch(new GetBattleLogMessageInfoVO { MessageId = id }));
            Assert.Equal(CommandStatusEnum.Success, readStatus);
            Assert.True(inbox.GetMessage(id).IsRead);
            Assert.True(inbox.GetMessage(id).IsFetched);
            (DeleteMessagesConfirmVO deleted, CommandStatusEnum status) = Ask(game.Get<DeleteMessagesConfirmSignal>(),
                () => game.Get<DeleteMessagesSignal>().Dispatch(new DeleteMessagesVO { MessageIds = new List<int> { id } }));
            Assert.Equal(CommandStatusEnum.Success, status);
            // The confirm echoes exactly the ids that were deleted, and the message is then gone
            // from the inbox.
            Assert.Equal(new[] { id }, deleted.MessageIds);
            Assert.Null(inbox.GetMessage(id));
        }

        [Fact]
        public void TheShopListsTheServersPackagesAndTheUnpaidStoreBuysNothing() {
            Assert.True(game.Started);
            IGamePaymentPackage[] packages = Packages();
            // The server lists exactly two packages, and each package's price string carries EUR
            // from the store's pricing.
            Assert.Equal(2, packages.Length);
            Assert.All(packages, p => Assert.Contains("EUR", p.ShopData.PriceAsString));

            long before = Player.GetHardCurrency();
            // The purchase fails and leaves no payment marked as in progress.
            Assert.False(Buy(packages[0].ProductIdentifier));
            Assert.False(game.Get<IHardCurrencyShopService>().IsPaymentInProgress);
            // The predicate never holds, so this simply lets frames pass, giving any late credit a
            // chance to arrive before the currency is compared.
            Frames.Until(() => false, 1);
            Assert.Equal(before, Player.GetHardCurrency());
        }

        [Fact]
        public void ThePlayerNameIsSetOnceOnTheServer() {
            Assert.True(game.Started);
            (SetPlayerNameConfirmVo vo, CommandStatusEnum status) = Ask(game.Get<SetPlayerNameConfirmSignal>(), () => game.Get<SetPlayerNameSignal>().Dispatch("Commander Jo"));
            // The confirm carries the name that was sent, and the player entity takes that name
            // too.
            Assert.Equal(CommandStatusEnum.Success, status);
            Assert.Equal("Commander Jo", vo.Name);
            Assert.Equal("Commander Jo", Player.Name);
            // The quest to choose a name (playerName objective) is complete.
            Assert.True(Frames.Until(() => game.Get<IQuestService>().GetQuest(NameQuest)?.IsComplete == true, 5));
            (_, CommandStatusEnum again) = Ask(game.Get<SetPlayerNameConfirmSignal>(), () => game.Get<SetPlayerNameSignal>().Dispatch("Other Name"));
            // A second name is refused with NameAlreadySet, and the first name stays.
            Assert.Equal(CommandStatusEnum.NameAlreadySet, again);
            Assert.Equal("Commander Jo", Player.Name);
        }

        [Fact]
        public void StartupSchedulesAWeekOfRetentionNotificationsOnTheDevice() {
            Assert.True(game.Started);
            // Retention notifications stored in the DAO; exactly seven are expected, one for each
            // day.
            List<int> ids = game.Get<INotificationDAO>().GetLocalNofiticationsFromType(LocalNotificationLocalData.TYPE_RETENTION).Select(n => n.Id).ToList();
            Assert.Equal(7, ids.Count);
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Turns each timestamp into whole days ahead, with an hour added so a time slightly
            // under a full day still counts: 86000 seconds ahead gives (86000 + 3600) / 86400 = 1.
            List<long> days = ids.Select(id => (Device.Scheduled[id].Timestamp - now + 3600) / 86400).ToList();
            // Sorted before the comparison, so the DAO's order does not matter.
            Assert.Equal(new long[] { 1, 2, 3, 4, 5, 6, 7 }, days.OrderBy(d => d));
            Assert.All(ids, id => Assert.False(string.IsNullOrEmpty(Device.Scheduled[id].Title)));
        }

        [Fact]
        public void ReachingTenThousandFuelUnlocksTheAchievementWhichStaysPendingWithoutSignIn() {
            Assert.True(game.Started);
            // The console sets fuel through the server; the wait ends when the player's fuel reads
            // exactly 10000.
            Console("FuelSet 10000", () => Player.GetFuel() == 10000);
            // The achievement check runs on this event, not on the resource change itself.
            game.Get<AchievementGameEventSignal>().Dispatch(AchievementsGameEvent.ResourcesChanged);
            IAchievementsDAO achievements = game.Get<IAchievementsDAO>();
            Assert.Contains(AchievementId.Store10000FuelAtOneTime, achievements.GetUnlockedAchievements());
            // Unlocked but still listed as unsynced, because no sign-in took it.
            Assert.Contains(AchievementId.Store10000FuelAtOneTime, achievements.GetUnsyncedAchievements());
            // Once unlocked, the achievement is no longer offered for that event.
            Assert.DoesNotContain(game.Get<IAchievementsService>().GetAchievementsForGameEvent(AchievementsGameEvent.ResourcesChanged), a => a.Id == AchievementId.Store10000FuelAtOneTime);
        }

        [Fact]
        public void ACheatFromTheDebugConsoleIsAppliedByTheServer() {
            Assert.True(game.Started);
            long before = Player.GetHardCurrency();
            // The currency rises by exactly the cheat's 7 once the server has applied it.
            Console("HcAdd 7", () => Player.GetHardCurrency() == before + 7);
        }

        // ---- the rules they rest on

        [Fact]
        public void AQuestNotCompleteIsNotCollectedAndUnknownMessagesAreNotDeleted() {
            Assert.True(game.Started);
            IQuestService quests = game.Get<IQuestService>();
            // Takes the first incomplete quest; if there is none, it falls back to a fixed id so
            // the request is still sent.
            int open = quests.GetAllQuests().Where(q => !q.IsComplete).Select(q => q.Id).DefaultIfEmpty(123000099).First();
            long hardCurrency = Player.GetHardCurrency();
            (_, CommandStatusEnum collect) = Ask(game.Get<CollectQuestRewardsConfirmSignal>(),
                () => game.Get<CollectQuestRewardsSignal>().Dispatch(new CollectQuestRewardsVO { QuestId = open }));
            // Refused as NotCompleted, and the hard currency is unchanged.
            Assert.Equal(CommandStatusEnum.NotCompleted, collect);
            Assert.Equal(hardCurrency, Player.GetHardCurrency());

            IInboxService inbox = game.Get<IInboxService>();
            int mails = inbox.GetAllMessages().Count;
            (DeleteMessagesConfirmVO vo, CommandStatusEnum delete) = Ask(game.Get<DeleteMessagesConfirmSignal>(),
                () => game.Get<DeleteMessagesSignal>().Dispatch(new DeleteMessagesVO { MessageIds = new List<int> { 987654 } }));
            Assert.Equal(CommandStatusEnum.Failed, delete);
            Assert.Equal(mails, inbox.GetAllMessages().Count);
        }

        [Fact]
        public void FailedPurchasesWarnUnlessCancelledAndOnlyAReceiptTheServerIssuedIsCredited() {
            Assert.True(game.Started);
            List<string> warnings = new List<string>();
            Action<com.elroria.actionRTS.ui.vos.OpenDialogVO, com.elroria.actionRTS.ui.enums.DialogPriority> onDialog = (d, p) => {
                // Records the text ids of every confirmation dialog opened, which is how purchase
                // warnings are observed.
                if (d.Properties is com.elroria.actionRTS.commons.ui.vos.ConfirmationDialogPropertiesVO c) warnings.AddRange(c.Descriptions.Select(t => t.TextId));
            };
            game.Get<com.elroria.actionRTS.ui.signals.OpenDialogSignal>().AddListener(onDialog);
            try {
                // An unknown product fails with exactly one "purchase failed" warning.
                Assert.False(Buy("no.such.package"));
                Assert.Equal(new[] { "paymentShop_info_purchaseFailed" }, warnings);

                string product = Packages().First(p => p.ProductIdentifier.EndsWith("hc_small")).ProductIdentifier;
                long before = Player.GetHardCurrency();
                warnings.Clear();
                Assert.False(Buy(product));   // the store stand-in: cancelled by the user
                // A cancelled purchase fails silently, with no warning.
                Assert.Empty(warnings);

                // The hook returns a receipt the server never issued: the purchase fails, a
                // warning shows, and no currency is credited.
                DeviceStore.TestPurchaseHook = p => "forged-receipt";
                Assert.False(Buy(product));
                Assert.Equal(new[] { "paymentShop_info_purchaseFailed" }, warnings);
                Frames.Until(() => false, 1);
                Assert.Equal(before, Player.GetHardCurrency());

                // A receipt issued by the game server is accepted, and the small package credits
                // 100 hard currency.
                DeviceStore.TestPurchaseHook = p => game.Servers.Game.IssueTestReceipt(p.ProductIdentifier);
                Assert.True(Buy(product));
                Assert.True(Frames.Until(() => Player.GetHardCurrency() == before + 100, 10), "paid package not credited");
            } finally {
                // Resets the hook and removes the listener even when an assertion fails, so later
                // tests in the shared game are unaffected.
                DeviceStore.TestPurchaseHook = null;
                game.Get<com.elroria.actionRTS.ui.signals.OpenDialogSignal>().RemoveListener(onDialog);
            }
        }

        [Fact]
        public void AnEmptyNameIsRefusedBeforeTheServer() {
            Assert.True(game.Started);
            string name = Player.Name;
            (_, CommandStatusEnum status) = Ask(game.Get<SetPlayerNameConfirmSignal>(), () => game.Get<SetPlayerNameSignal>().Dispatch(""));
            // Refused with EmptyPlayerName, and the player's name stays as it was before.
            Assert.Equal(CommandStatusEnum.EmptyPlayerName, status);
            Assert.Equal(name, Player.Name);
        }

        /// <summary>
        /// A signal type only this test declares; binding it below runs the retention scheduling
        /// command on demand.
        /// </summary>
        private class RescheduleRetentionSignal : Signal { }

        [Fact]
        public void SchedulingRetentionAgainReplacesTheWeekAndLoginCancelsOnlyTheOtherNotifications() {
            Assert.True(game.Started);
            INotificationDAO dao = game.Get<INotificationDAO>();
            List<int> old = dao.GetLocalNofiticationsFromType(LocalNotificationLocalData.TYPE_RETENTION).Select(n => n.Id).ToList();
            // Once() lets the binding fire a single time, so the shared context does not keep it.
            game.Main.commandBinder.Bind<RescheduleRetentionSignal>().To<ScheduleRetentionLocalNotificationsCommand>().Once();
            game.Get<RescheduleRetentionSignal>().Dispatch();
            List<int> week = dao.GetLocalNofiticationsFromType(LocalNotificationLocalData.TYPE_RETENTION).Select(n => n.Id).ToList();
            Assert.Equal(7, week.Count);
            // Rescheduling yields a fresh week of ids: none of the old ids are reused, the old
            // ones leave the device, and the new ones are scheduled on it.
            Assert.Empty(week.Intersect(old));
            Assert.All(old, id => Assert.False(Device.Scheduled.ContainsKey(id)));
            Assert.All(week, id => Assert.True(Device.Scheduled.ContainsKey(id)));

            // The console schedules a notification of the "others" type from the two text keys and
            // the final argument.
            Host.Program.Run("console TestLocalNotification localnotification_retention_day1_title localnotification_retention_day1_content 60");
            List<int> others = dao.GetLocalNofiticationsFromType(LocalNotificationLocalData.TYPE_OTHERS).Select(n => n.Id).ToList();
            Assert.NotEmpty(others);
            Assert.All(others, id => Assert.True(Device.Scheduled.ContainsKey(id)));
            // Cancelling removes the "others" notifications from both the DAO and the device,
            // while the retention week stays scheduled.
            game.Get<CancelActiveLocalNotificationsSignal>().Dispatch();
            Assert.Empty(dao.GetLocalNofiticationsFromType(LocalNotificationLocalData.TYPE_OTHERS));
            Assert.All(others, id => Assert.False(Device.Scheduled.ContainsKey(id)));
            Assert.All(week, id => Assert.True(Device.Scheduled.ContainsKey(id)));
        }

        [Fact]
        public void SteelBelowTheMarkUnlocksNothingAndARefusedCheatChangesNothing() {
            Assert.True(game.Started);
            // Steel is set one below the 20000 in the achievement's name.
            Console("SteelSet 19999", () => Player.GetSteel() == 19999);
            game.Get<AchievementGameEventSignal>().Dispatch(AchievementsGameEvent.ResourcesChanged);
            Assert.DoesNotContain(AchievementId.Store20000SteelAtOneTime, game.Get<IAchievementsDAO>().GetUnlockedAchievements());
            // Since it stayed locked, the achievement is still offered for the event.
            Assert.Contains(game.Get<IAchievementsService>().GetAchievementsForGameEvent(AchievementsGameEvent.ResourcesChanged), a => a.Id == AchievementId.Store20000SteelAtOneTime);

            long hardCurrency = Player.GetHardCurrency();
            ServerCommandStatus? status = null;
            game.Get<SendServerCheatConfirmSignal>().AddOnce(s => status = s);
            // An unknown cheat name; the token, property and value are otherwise well formed.
            game.Get<SendServerCheatSignal>().Dispatch(new ServerCheatVO { CheatName = "nosuchcheat", GameEntityToken = Player.GameEntityToken, CheatProperty = "101000001", CheatValue = "5" });
            Assert.True(Frames.Until(() => status != null, 15));
            // The server answers ValidationError, and the hard currency stays unchanged.
            Assert.Equal(ServerCommandStatus.ValidationError, status);
            Assert.Equal(hardCurrency, Player.GetHardCurrency());
        }
    }
}
