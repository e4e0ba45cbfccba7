/*
 * End-to-end tests of alliances, alliance chat, rankings, point events, prime days, prime time and
 * the PvP retention chest, run on the game fixture that the "game" collection shares. Each test
 * acts as the client does: it dispatches a request signal and waits in Confirm for the matching
 * confirm signal. It then checks both the game's services and the server's own state, which it
 * reads through Peek. A second player's moves go straight to the server through Act, and
 * Frames.Until polls until the game has caught up with what the server pushes. The world persists
 * between tests, so the constructor resets the player's level, hard currency and alliance, and
 * NewName keeps alliance names from colliding.
 */
using System;
using System.Linq;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.logic;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;
using com.elroria.actionRTS.contexts.main.chats.view.enums;
using com.elroria.actionRTS.contexts.main.chats.view.vos;
using com.elroria.actionRTS.contexts.main.cheats.view.enums;
using com.elroria.actionRTS.contexts.main.cheats.view.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.pointevents.view.views;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.view.signals;
using com.elroria.actionRTS.contexts.main.rankings.view.signals.vos;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.cheats;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Gen.Com.Elroria.Rts.Highscores;
using SilentOrbit.ProtocolBuffers;
using strange.extensions.signal.impl;
using Stubs.GameServer;
using Xunit;
using UnityEngine;
using UnityEngine.UI;
using Core.Localization;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.views;
using com.elroria.actionRTS.contexts.main.chats.view.views;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.contexts.main.rankings.view.views;
using com.elroria.actionRTS.contexts.basemanagement.startup;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.signals;
using strange.extensions.context.impl;
using Object = UnityEngine.Object;
using Cmd = Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType;
using Code = Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType;

namespace Game.Tests {
    /// <summary>
    /// Alliances, chat, rankings, point events, prime days/time and the retention chest, driven through the game's
    /// signals against the server stand-in. A second player acts through the stand-in's ActAs hook.
    /// </summary>
    [Collection("game")]
    public class AllianceAndEventsTests {
        /// <summary>
        /// Rank ids as both the server's Members map and alliance.GetPlayerRank report them. The
        /// tests rely on Officer being one step above Member and Leader one step above Officer,
        /// since a promote or demote moves exactly one step.
        /// </summary>
        private const int Leader = 136000001, Officer = 136000002, Member = 136000003;
        /// <summary>
        /// Shared by every test class in the "game" collection, so scene, server world and signal
        /// listeners carry over from earlier tests.
        /// </summary>
        private readonly GameFixture game;
        private readonly GameServer server;
        private readonly IAllianceService alliance;
        /// <summary>
        /// The own player's entity id, the key into the server's Players, Events and Members maps
        /// throughout.
        /// </summary>
        private readonly int me;

        public AllianceAndEventsTests(GameFixture game) {
            this.game = game;
            // If the fixture could not start the game, every test of the class fails here at once.
            Assert.True(game.Started);
            server = game.Servers.Game;
            alliance = game.Get<IAllianceService>();
            me = game.Get<IGameEntityService>().GetOwnPlayer().GameEntityToken.EntityId;
            // Every test starts at the alliance level, with hard currency to spend, in no alliance.
            if (Own(p => p.SyncedLevel) < 3) Cheat(101003001, 300, () => Own(p => p.SyncedLevel) == 3);
            // Sets hard currency to exactly 1000 before every test, so cost checks such as 1000 -
            // 100 after founding start from a known amount. The wait reads the game's own value,
            // not only the server's.
            Cheat(101000001, 1000, () => game.Get<IGameEntityService>().GetOwnPlayer().GetHardCurrency() == 1000);
            // A membership left over from an earlier test is ended through the game's leave
            // signal. The leave must succeed, otherwise later founding and joining would meet an
            // existing alliance.
            if (Own(p => p.AllianceId) != 0) Assert.Equal(CommandStatusEnum.Success, Confirm(game.Get<LeaveAllianceConfirmSignal>(), () => game.Get<LeaveAllianceSignal>().Dispatch(new LeaveAllianceVo())).status);
        }

        // ---- jobs

        [Fact]
        public void FoundingAnAllianceMakesThePlayerItsLeaderAndCostsItsPrice() {
            // A fresh name, so alliances that earlier tests left in the shared world never clash
            // with it.
            string name = NewName();
            var (vo, status) = Found(name);
            Assert.Equal(CommandStatusEnum.Success, status);
            Assert.Equal(name, vo.AllianceName);
            Assert.True(alliance.IsThereAnyAlliance());
            Assert.Equal(Leader, alliance.GetPlayerRank());
            // Kicking is one of the leader's permissions.
            Assert.True(alliance.GetPlayerPermissions().HasFlag(AllianceMemberPermission.KickMember));
            // Reads the server's own record of the alliance, so the game and the server are
            // checked to agree.
            AllianceState founded = server.Peek(w => w.Alliances[alliance.AllianceId]);
            Assert.Equal(name, founded.Name);
            Assert.Equal(Leader, founded.Members[me]);
            // The founding price, traced on the server inventory: the constructor left 1000 and
            // founding takes 100, so 900 remain.
            Assert.Equal(1000 - 100, Own(p => p.Inventory[101000001]));
        }

        [Fact]
        public void SearchingByNameFindsTheAlliance() {
            // An offline level-3 player added to the server world; it acts only through Act.
            int other = server.AddOfflinePlayer("Ally", 3);
            int id = OtherFounds(other, out string name);
            // The name is sent upper-cased, so the search must ignore case; the result still
            // carries the name as it was founded.
            var (vo, status) = Confirm(game.Get<GetSearchAllianceByNameConfirmSignal>(), () => game.Get<GetSearchAllianceByNameSignal>().Dispatch(name.ToUpperInvariant()));
            Assert.Equal(CommandStatusEnum.Success, status);
            Assert.Equal(id, vo.Alliance.Id);
            Assert.Equal(name, vo.Alliance.Name);
            // One member, the founder, out of a maximum of 20, the same limit the full-alliance
            // test fills.
            Assert.Equal(1, vo.Alliance.CurrentMemberCount);
            Assert.Equal(20, vo.Alliance.MaxMemberCount);
        }

        [Fact]
        public void JoiningSyncsTheAllianceAndItsChat() {
            int other = server.AddOfflinePlayer("Ally", 3);
            int id = OtherFounds(other, out string name);
            // Posted before the own player joins, so the chat assertions below show that joining
            // loads the existing history, not only messages that arrive later.
            Act<ResponsePostInAllianceChatNetwork>(other, Cmd.PostInAllianceChat, new RequestPostInAllianceChatNetwork { MessageText = "welcome" });
            var (vo, status) = Join(id);
            Assert.Equal(CommandStatusEnum.Success, status);
            Assert.Equal(name, vo.AllianceName);
            Assert.Equal(id, alliance.AllianceId);
            Assert.Equal(Member, alliance.GetPlayerRank());
            // The founder plus the own player.
            Assert.Equal(2, alliance.AllianceMemberCount);
            var chat = game.Get<IAllianceChatService>().GetMessages();
            Assert.Contains(chat, m => m.Message == "welcome" && m.PlayerId == other && m.MessageType == AllianceChatMessageType.UserMessage);
            // Joining adds a Joined entry for the own player to the alliance chat.
            Assert.Contains(chat, m => m.PlayerId == me && m.MessageType == AllianceChatMessageType.Joined);
            Assert.Equal(Member, server.Peek(w => w.Alliances[id].Members[me]));
        }

        [Fact]
        public void LeavingEndsTheMembershipOnBothSides() {
            int other = server.AddOfflinePlayer("Ally", 3);
            int id = OtherFounds(other, out _);
            Join(id);
            // Confirm waits for the leave's own confirmation, so the checks below run after the
            // server has answered.
            var (_, status) = Confirm(game.Get<LeaveAllianceConfirmSignal>(), () => game.Get<LeaveAllianceSignal>().Dispatch(new LeaveAllianceVo()));
            Assert.Equal(CommandStatusEnum.Success, status);
            Assert.False(alliance.IsThereAnyAlliance());
            Assert.Equal(0, Own(p => p.AllianceId));
            // The alliance itself still exists on the server with its founder; only the own
            // membership is gone.
            Assert.False(server.Peek(w => w.Alliances[id].Members.ContainsKey(me)));
        }

        [Fact]
        public void TheLeaderPromotesAMemberToOfficer() {
            // The own player founds the alliance, so the promotion below comes from the leader.
            Found(NewName());
            int other = server.AddOfflinePlayer("Ally", 3);
            // The other player joins directly on the server; the game learns of it only through
            // what the server pushes.
            Act<ResponseJoinAllianceNetwork>(other, Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = alliance.AllianceId });
            // MemberRank carries the member's current rank, Member, and the server moves it one
            // step up to Officer.
            var (_, status) = Confirm(game.Get<ChangeMemberRankConfirmSignal>(), () => game.Get<PromoteMemberSignal>().Dispatch(new PromoteMemberVo { MemberId = other, MemberRank = Member }));
            Assert.Equal(CommandStatusEnum.Success, status);
            Assert.Equal(Officer, server.Peek(w => w.Alliances[alliance.AllianceId].Members[other]));
            Assert.Equal(Leader, alliance.GetPlayerRank());
        }

        [Fact]
        public void PostedChatGoesToTheServerAndOtherMembersChatArrivesInTheGame() {
            Found(NewName());
            int other = server.AddOfflinePlayer("Ally", 3);
            Act<ResponseJoinAllianceNetwork>(other, Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = alliance.AllianceId });
            IAllianceChatService chat = game.Get<IAllianceChatService>();
            // Waits until the other player's Joined entry has reached the game, so the join is
            // settled before chat starts and before the unread count is read.
            Assert.True(Frames.Until(() => chat.GetMessages().Any(m => m.PlayerId == other && m.MessageType == AllianceChatMessageType.Joined)));

            // After the confirm, the own message must be both in the server's chat and in the
            // game's chat list.
            Assert.Equal(CommandStatusEnum.Success, Confirm(game.Get<SendChatMessageConfirmSignal>(), () => game.Get<SendChatMessageSignal>().Dispatch("hello allies")).status);
            Assert.Contains(server.Peek(w => w.Alliances[alliance.AllianceId].Chat.ToList()), m => m.PlayerId == me && m.Text == "hello allies");
            Assert.Contains(chat.GetMessages(), m => m.PlayerId == me && m.Message == "hello allies");

            ChatMessageVO shown = null;
            // -1 marks "no counter change seen yet", since a real count is zero or more.
            int unread = -1;
            Action<ChatMessageVO> onAdded = vo => shown = vo;
            Action<int> onUnread = n => unread = n;
            // Listeners go onto shared signals, so the finally below removes them again for the
            // tests that follow.
            game.Get<ChatMessageAddedSignal>().AddListener(onAdded);
            game.Get<UnreadMessagesCounterChangedSignal>().AddListener(onUnread);
            try {
                // Read before the other player posts, so the counter change can be checked as
                // exactly one higher.
                int unreadBefore = chat.GetNumberOfUnseenMessages();
                Act<ResponsePostInAllianceChatNetwork>(other, Cmd.PostInAllianceChat, new RequestPostInAllianceChatNetwork { MessageText = "hello back" });
                // Polls until the pushed message has reached the added-signal listener.
                Assert.True(Frames.Until(() => shown != null && shown.Text == "hello back"));
                Assert.Equal(ChatMessageType.IncomingMessage, shown.Type);
                // The sender name must match the server's record for that player.
                Assert.Equal(server.Peek(w => w.Players[other].Name), shown.SenderName);
                Assert.Equal(unreadBefore + 1, unread);
                Assert.Contains(chat.GetMessages(), m => m.PlayerId == other && m.Message == "hello back" && m.MessageType == AllianceChatMessageType.UserMessage);
            } finally {
                game.Get<ChatMessageAddedSignal>().RemoveListener(onAdded);
                game.Get<UnreadMessagesCounterChangedSignal>().RemoveListener(onUnread);
            }
        }

        [Fact]
        public void PlayerRankingAndOwnStandingComeFromTheServersPvpPoints() {
            // Sets property 101000006 to 7777; the PvP ranking below reports this value as the own
            // score, which puts the own player first.
            Cheat(101000006, 7777, () => Own(p => p.Inventory[101000006]) == 7777);
            var (page, status) = Confirm(game.Get<GetPlayerRankingInfoConfirmSignal>(), () => game.Get<GetPlayerRankingInfoSignal>().Dispatch(
                new GetPlayerRankingInfoVO { RankingType = RankingType.PvpPoints, LevelBracketId = 125000001, StartRank = 0 }));
            Assert.Equal(CommandStatusEnum.Success, status);
            Assert.Equal(RankingType.PvpPoints, page.RankingType);
            // RankingSize counts every player on the server, not just the entries on this page.
            Assert.Equal(server.PlayerCount, page.RankingSize);
            Assert.Equal(me, page.Entries[0].PlayerId);
            Assert.Equal(7777, page.Entries[0].Score);
            // On a page that starts at rank 0, ranks run 1, 2, 3 … without gaps, for example 1 to
            // 25 for 25 entries.
            Assert.Equal(Enumerable.Range(1, page.Entries.Count), page.Entries.Select(e => e.Rank));
            // The server must already deliver the scores in descending order.
            Assert.True(page.Entries.Select(e => e.Score).SequenceEqual(page.Entries.Select(e => e.Score).OrderByDescending(s => s)));

            var (own, ownStatus) = Confirm(game.Get<GetOwnPlayerRankingInfoConfirmSignal>(), () => game.Get<GetOwnPlayerRankingInfoSignal>().Dispatch(RankingType.PvpPoints));
            Assert.Equal(CommandStatusEnum.Success, ownStatus);
            Assert.Equal(1, own.PlayerInfo.RankAll);
            Assert.Equal(1, own.PlayerInfo.RankBracket);
            Assert.Equal(7777, own.PlayerInfo.Score);
            // The own standing reports bracket 125000003 although the page was requested for
            // 125000001; both ids are pinned as the server gives them.
            Assert.Equal(125000003, own.PlayerInfo.Bracket.Id);
        }

        [Fact]
        public void AllianceRankingAddsUpTheMembersPoints() {
            // The founder is the alliance's only member, so the alliance's sum of points is these
            // 8000.
            Cheat(101000006, 8000, () => Own(p => p.Inventory[101000006]) == 8000);
            Found(NewName());
            var (page, status) = Confirm(game.Get<GetAllianceRankingInfoConfirmSignal>(), () => game.Get<GetAllianceRankingInfoSignal>().Dispatch(
                new GetAllianceRankingInfoVO { RankingType = RankingType.PvpPoints, StartRank = 0 }));
            Assert.Equal(CommandStatusEnum.Success, status);
            // The ranking covers every alliance the server holds.
            Assert.Equal(server.Peek(w => w.Alliances.Count), page.RankingSize);
            // Alliance rows carry the alliance id in PlayerId.
            Assert.Equal(alliance.AllianceId, page.Entries[0].PlayerId);
            Assert.Equal(8000, page.Entries[0].Score);
            Assert.Equal(1, page.Entries[0].Rank);
        }

        [Fact]
        public void APointEventStartsForThePlayerAndFollowsItsPoints() {
            IPointEventService events = game.Get<IPointEventService>();
            // The cheat sets the own points for event type 130000001 to 7; the type id is passed
            // as a string.
            game.Get<SetPointEventPointsCheatSignal>().Dispatch(CheatOperationType.Set, "130000001", 7);
            // The null-conditional is needed because the game may not know the event until the
            // server answers.
            Assert.True(Frames.Until(() => events.GetPointEventByType(130000001)?.PlayerPoints == 7));
            var running = events.GetPointEventByType(130000001);
            // Single requires the server to hold exactly one event of this type for the player.
            PointEventState held = server.Peek(w => w.Events[me].PointEvents.Single(e => e.TypeId == 130000001));
            Assert.Equal(held.Id, running.Id);
            Assert.Equal(135000000, running.PlayerBracketId);
            // The point thresholds are the rewards with RequiredRank 0, here at 10 and 50 points.
            Assert.Equal(new long[] { 10, 50 }, running.Rewards.Where(r => r.RequiredRank == 0).Select(r => r.RequiredPoints));
            // The one reward with RequiredPoints 0 is a rank reward, for rank 1.
            Assert.Equal(1, running.Rewards.Single(r => r.RequiredPoints == 0).RequiredRank);
            Assert.Equal(ConditionType.CollectStarsPve, events.Objective.ConditionType);

            // Add, not Set: 7 + 5 gives 12.
            game.Get<SetPointEventPointsCheatSignal>().Dispatch(CheatOperationType.Add, "130000001", 5);
            // running is the object the service returned before, so the new points are expected on
            // that same object.
            Assert.True(Frames.Until(() => running.PlayerPoints == 12));
            Assert.Equal(12, server.Peek(w => w.Events[me].PointEvents.Single(e => e.TypeId == 130000001).Points));
        }

        [Fact]
        public void APrimeDayIsOfferedAndABuyDuringItEarnsTheDaysRewards() {
            IPrimeDaysService primeDays = game.Get<IPrimeDaysService>();
            game.Get<ActivePrimeDayCheatSignal>().Dispatch(1);
            int eventId = 0;
            // A prime day another test started may still run: the client follows once the server holds day 1.
            Assert.True(Frames.Until(() => (eventId = server.Peek(w => w.Events.TryGetValue(me, out var e) && e.PrimeDay != null ? e.PrimeDay.EventId : 0)) != 0 && primeDays.EventId == eventId
                && primeDays.GetPrimeDaysInfo().ActivePrimeDay == 1));
            var offer = primeDays.GetPrimeDaysInfo();
            Assert.Equal(124000001, offer.ActivePrimeDaySetId);
            Assert.Equal(1, offer.ActivePrimeDay);
            Assert.Equal(100, offer.HardCurrencyToBuy);
            Assert.Equal(2, offer.CountBuyable);
            // The package (131000002) is shown as what it holds.
            Assert.Equal(new[] { 101000002, 101003002 }, offer.Rewards.Select(r => r.RewardId));
            // RemainingTime in seconds for a day of 86400: up to 30 seconds may already have run,
            // and the reading may be up to 2 over.
            Assert.InRange(offer.RemainingTime, 86400 - 30, 86400 + 2);

            // The number of packages held before the buy, or 0 when storage has no entry for the
            // package.
            double packages = Own(p => p.Storage.TryGetValue(131000002, out double n) ? n : 0);
            IPlayerInventoryService inventory = game.Get<IPlayerInventoryService>();
            // The package is marked seen first, so the unseen check at the end can only pass if
            // the buy made it new again.
            inventory.SetPackageSeen(131000002, true);
            bool rewardShown = false;
            Action onRewards = () => rewardShown = true;
            game.Get<PrimeDayRewardsEventSignal>().AddListener(onRewards);
            try {
                // A payment of 100, the offer's HardCurrencyToBuy, is expected to earn the day's
                // rewards.
                game.Get<TriggerPaymentCheatSignal>().Dispatch(100);
                Assert.True(Frames.Until(() => rewardShown));
            } finally { game.Get<PrimeDayRewardsEventSignal>().RemoveListener(onRewards); }
            Assert.Equal(100, primeDays.GetPrimeDaysInfo().BoughtHC);
            // The buy adds exactly one package on the server.
            Assert.Equal(packages + 1, Own(p => p.Storage[131000002]));
            // A package the day gives is new to the player again.
            Assert.Contains(131000002, inventory.GetUnseenUnitXpItemIds());
        }

        [Fact]
        public void APrivatePrimeTimeGivesItsBonusForItsTime() {
            IPrimeTimeService primeTime = game.Get<IPrimeTimeService>();
            // A private prime time with bonus 25 that lasts 600.
            game.Get<TriggerPrivatePrimeTimeCheatSignal>().Dispatch(25f, 600);
            Assert.True(Frames.Until(() => primeTime.GetPrimeTimeInfo().BonusPremium == 25));
            Assert.True(primeTime.IsPrivate());
            // Up to 10 seconds may pass between the cheat and this read.
            Assert.InRange(primeTime.GetTimeRemaining(), 590, 600);
        }

        [Fact]
        public void ARetentionChestWithEnoughStarsIsCollected() {
            // A fresh window, so an earlier collection in the current day cannot block this one.
            NewChestWindow(3600);
            game.Get<CheatPvpRetentionChestSetStarsSignal>().Dispatch(10);
            Assert.True(Frames.Until(() => Own(p => p.PvpChestStars) == 10));
            // Hard currency before collecting; the chest reward adds 5 to it.
            double hardCurrency = Own(p => p.Inventory[101000001]);
            Assert.Equal(CommandStatusEnum.Success, Confirm(game.Get<CollectPvpRetentionChestConfirmSignal>(), () => game.Get<CollectPvpRetentionChestSignal>().Dispatch()).status);
            Assert.Equal(hardCurrency + 5, Own(p => p.Inventory[101000001]));
            // The game holds the reward as the collection is confirmed.
            Assert.Equal(hardCurrency + 5, game.Get<IGameEntityService>().GetOwnPlayer().GetHardCurrency());
            // Collecting spends the stars.
            Assert.Equal(0, Own(p => p.PvpChestStars));

            var (chest, status) = ChestInfo();
            Assert.Equal(CommandStatusEnum.Success, status);
            // After collecting, 0 of the 10 required stars are counted.
            Assert.Equal(0, chest.CurrentValue);
            Assert.Equal(10, chest.RequiredValue);
            // A collected chest shows no countdown until its day is over.
            Assert.Equal(chest.StartTime, chest.FinishTime);
        }

        [Fact]
        public void ThePointEventIconLeadsToTheEventAndTheBaseShowsTheChest() {
            game.InTheBase();
            game.Get<SetPointEventPointsCheatSignal>().Dispatch(CheatOperationType.Set, "130000001", 3);
            // Waits for both the event's points and the icon view before clicking.
            Assert.True(Frames.Until(() => game.Get<IPointEventService>().GetPointEventByType(130000001)?.PlayerPoints == 3 && Object.FindObjectOfType<PointEventIconView>() != null));
            // Clicks through the host's command runner, the same runner that is used below for a
            // console command.
            Host.Program.Run("click PointEventIconView.Button");
            // Texts joins every Text under the dialog, so the entry's label only has to appear
            // somewhere in it.
            Assert.Contains("Daily event", Texts(Shown<EventStreamDialogView>()));
            Host.Program.Run("click Daily event");
            // Because Texts joins with " | ", a Text that holds just "3" shows up as "| 3 |" when
            // other texts stand on both sides, as in "Points | 3 | Rank".
            Assert.Contains("| 3 |", Texts(Shown<PointEventDialogView>()));
            // The chest asked the server for its day as the base came up: a toggle per star it needs.
            Assert.NotNull(Object.FindObjectOfType<RetentionChestPvpView>());
            // Closes the dialogs innermost first.
            Host.Program.Run("click PointEventDialogView.CloseButton");
            Host.Program.Run("click EventStreamDialogView.CloseButton");
        }

        // ---- rules

        [Fact]
        public void FoundingIsRefusedWithoutTheCostATakenNameOrATooShortName() {
            // The alliance count before, so the check below shows that a refused founding creates
            // none.
            int alliances = server.Peek(w => w.Alliances.Count);
            // 30 hard currency, below the founding price of 100.
            Cheat(101000001, 30, () => game.Get<IGameEntityService>().GetOwnPlayer().GetHardCurrency() == 30);
            var (poor, poorStatus) = Found(NewName());
            Assert.Equal(CommandStatusEnum.NotEnoughHardCurrency, poorStatus);
            // 100 price minus 30 held leaves 70 missing.
            Assert.Equal(70, poor.MissingHardCurrency);
            Assert.Equal(alliances, server.Peek(w => w.Alliances.Count));

            // Currency is restored, so the remaining refusals come from the name and not from the
            // cost.
            Cheat(101000001, 1000, () => game.Get<IGameEntityService>().GetOwnPlayer().GetHardCurrency() == 1000);
            OtherFounds(server.AddOfflinePlayer("Ally", 3), out string taken);
            // A lower-cased copy of a name that is already taken still counts as taken.
            Assert.Equal(CommandStatusEnum.NameAlreadyExists, Found(taken.ToLowerInvariant()).status);
            // A two-letter name is refused as too short.
            Assert.Equal(CommandStatusEnum.NameTooShort, Found("ab").status);
            Assert.False(alliance.IsThereAnyAlliance());
            // None of the refused attempts took any currency.
            Assert.Equal(1000, Own(p => p.Inventory[101000001]));
        }

        [Fact]
        public void AFullAllianceOrAnUnknownNameIsReportedAsSuch() {
            int leader = server.AddOfflinePlayer("Ally", 3);
            int id = OtherFounds(leader, out _);
            // The leader plus the 19 joiners from i = 1 to 19 make 20, the alliance's maximum.
            for (int i = 1; i < 20; i++)
                Assert.Equal(Code.OK, Act<ResponseJoinAllianceNetwork>(server.AddOfflinePlayer("Ally", 3), Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = id }).StatusCode.Value);
            // The own join would be the twenty-first and is refused.
            Assert.Equal(CommandStatusEnum.AllianceFull, Join(id).status);
            Assert.False(alliance.IsThereAnyAlliance());
            Assert.Equal(20, server.Peek(w => w.Alliances[id].Members.Count));

            // A fresh name that no alliance has is reported as InvalidAlliance.
            Assert.Equal(CommandStatusEnum.InvalidAlliance, Confirm(game.Get<GetSearchAllianceByNameConfirmSignal>(), () => game.Get<GetSearchAllianceByNameSignal>().Dispatch(NewName())).status);
        }

        /// <summary>The server's member events: joins and leaves count, promote and demote move one rank, a kick ends it.</summary>
        [Fact]
        public void MemberEventsMoveTheCountTheOwnRankStepByStepAndEndAKickedMembership() {
            int leader = server.AddOfflinePlayer("Ally", 3);
            int id = OtherFounds(leader, out _);
            Join(id);
            int third = server.AddOfflinePlayer("Ally", 3);
            // The count reaches the game by push: it goes from 2 to 3 here and back to 2 when this
            // player leaves.
            Act<ResponseJoinAllianceNetwork>(third, Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = id });
            Assert.True(Frames.Until(() => alliance.AllianceMemberCount == 3));
            Act<ResponseLeaveAllianceNetwork>(third, Cmd.LeaveAlliance, new RequestLeaveAllianceNetwork());
            Assert.True(Frames.Until(() => alliance.AllianceMemberCount == 2));

            // The leader raises the own player directly on the server; the game sees only the
            // pushed rank.
            ChangeRank(leader, me, Officer);
            Assert.True(Frames.Until(() => alliance.GetPlayerRank() == Officer));
            // Officers gain the permission to promote to officer, and demotion below takes it away
            // again.
            Assert.True(alliance.GetPlayerPermissions().HasFlag(AllianceMemberPermission.PromoteMemberToOfficer));
            ChangeRank(leader, me, Member);
            Assert.True(Frames.Until(() => alliance.GetPlayerRank() == Member));
            Assert.False(alliance.GetPlayerPermissions().HasFlag(AllianceMemberPermission.PromoteMemberToOfficer));

            bool left = false;
            // A kick reaches the game as a leave confirmation with Success, so that signal is the
            // one watched.
            Action<EmptyConfirmVo, CommandStatusEnum> onLeft = (vo, status) => left = status == CommandStatusEnum.Success;
            game.Get<LeaveAllianceConfirmSignal>().AddListener(onLeft);
            try {
                // The leader kicks the own player on the server.
                Assert.Equal(Code.OK, Act<ResponseKickMemberNetwork>(leader, Cmd.KickMember, new RequestKickMemberNetwork { MemberId = me }).StatusCode.Value);
                Assert.True(Frames.Until(() => left));
            } finally { game.Get<LeaveAllianceConfirmSignal>().RemoveListener(onLeft); }
            Assert.False(alliance.IsThereAnyAlliance());
            Assert.Equal(0, Own(p => p.AllianceId));
        }

        [Fact]
        public void PromotingAnOfficerHandsTheLeadOverAndTheOldLeaderBecomesOfficer() {
            Found(NewName());
            int id = alliance.AllianceId;
            int other = server.AddOfflinePlayer("Ally", 3);
            Act<ResponseJoinAllianceNetwork>(other, Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = id });
            // The first promote moves the other player from Member to Officer.
            Assert.Equal(CommandStatusEnum.Success, Confirm(game.Get<ChangeMemberRankConfirmSignal>(), () => game.Get<PromoteMemberSignal>().Dispatch(new PromoteMemberVo { MemberId = other, MemberRank = Member })).status);
            // Promoting an officer moves the other player to Leader and the own player down to
            // Officer.
            Assert.Equal(CommandStatusEnum.Success, Confirm(game.Get<ChangeMemberRankConfirmSignal>(), () => game.Get<PromoteMemberSignal>().Dispatch(new PromoteMemberVo { MemberId = other, MemberRank = Officer })).status);
            Assert.Equal(Leader, server.Peek(w => w.Alliances[id].Members[other]));
            Assert.Equal(Officer, server.Peek(w => w.Alliances[id].Members[me]));
            Assert.True(Frames.Until(() => alliance.GetPlayerRank() == Officer));
            // Exactly one leader remains after the handover.
            Assert.Equal(1, server.Peek(w => w.Alliances[id].Members.Count(m => m.Value == Leader)));
        }

        [Fact]
        public void RankChangesWithoutANextRankOrOutsideTheAllianceAreRefused() {
            Found(NewName());
            int id = alliance.AllianceId;
            int other = server.AddOfflinePlayer("Ally", 3);
            Act<ResponseJoinAllianceNetwork>(other, Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = id });
            ChangeMemberRankConfirmSignal confirm = game.Get<ChangeMemberRankConfirmSignal>();
            // There is no rank below Member, so the demotion is refused.
            Assert.Equal(CommandStatusEnum.NoRankAvailable, Confirm(confirm, () => game.Get<DemoteMemberSignal>().Dispatch(new DemoteMemberVo { MemberId = other, MemberRank = Member })).status);
            // Promoting the leader would make a second leader, so it is refused.
            Assert.Equal(CommandStatusEnum.CanOnlyHaveOneGeneral, Confirm(confirm, () => game.Get<PromoteMemberSignal>().Dispatch(new PromoteMemberVo { MemberId = me, MemberRank = Leader })).status);
            Assert.Equal(Member, server.Peek(w => w.Alliances[id].Members[other]));

            // A member of another alliance: the server refuses it as not in the same alliance.
            int stranger = server.AddOfflinePlayer("Ally", 3);
            OtherFounds(stranger, out _);
            int strangerMember = server.AddOfflinePlayer("Ally", 3);
            Act<ResponseJoinAllianceNetwork>(strangerMember, Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = server.Peek(w => w.Players[stranger].AllianceId) });
            // strangerMember joined the stranger's alliance, not the own one.
            Assert.Equal(CommandStatusEnum.InvalidMember, Confirm(confirm, () => game.Get<PromoteMemberSignal>().Dispatch(new PromoteMemberVo { MemberId = strangerMember, MemberRank = Member })).status);
            // The refused promotion leaves the rank unchanged on the server.
            Assert.Equal(Member, server.Peek(w => w.Players[strangerMember].AllianceRankId));
        }

        [Fact]
        public void ASecondRankingPageContinuesWhereTheFirstEnded() {
            // Fills only when the server has 25 players or fewer, so that a second page has
            // entries; the cheat adds 20 players.
            if (server.PlayerCount <= 25) {
                int before = server.PlayerCount;
                game.Get<FillHighscoreCheatSignal>().Dispatch(DataHighscoresNetwork.DataHighscoresType.PvpPoints);
                // Waits for exactly 20 more players.
                Assert.True(Frames.Until(() => server.PlayerCount == before + 20));
            }
            GetPlayerRankingInfoConfirmVO Page(int start) => Confirm(game.Get<GetPlayerRankingInfoConfirmSignal>(), () => game.Get<GetPlayerRankingInfoSignal>().Dispatch(
                new GetPlayerRankingInfoVO { RankingType = RankingType.PvpPoints, LevelBracketId = 125000001, StartRank = start })).vo;
            // The second page starts where the first ended: after 25 entries it starts at 25.
            GetPlayerRankingInfoConfirmVO first = Page(0), second = Page(first.Entries.Count);
            Assert.Equal(1, first.Entries[0].Rank);
            // Ranks continue across pages, so after 25 entries the second page begins at rank 26.
            Assert.Equal(first.Entries.Count + 1, second.Entries[0].Rank);
            // No player appears on both pages.
            Assert.Empty(first.Entries.Select(e => e.PlayerId).Intersect(second.Entries.Select(e => e.PlayerId)));
        }

        [Fact]
        public void OwnStandingCountsOnlyWithPointsAndAnEventRankingUsesTheEventsBracket() {
            Cheat(101000006, 0, () => Own(p => p.Inventory[101000006]) == 0);
            var pvp = Confirm(game.Get<GetOwnPlayerRankingInfoConfirmSignal>(), () => game.Get<GetOwnPlayerRankingInfoSignal>().Dispatch(RankingType.PvpPoints)).vo.PlayerInfo;
            // Without points the player has no standing, which is reported as 0 for both ranks.
            Assert.Equal(0, pvp.RankAll);
            Assert.Equal(0, pvp.RankBracket);

            game.Get<SetPointEventPointsCheatSignal>().Dispatch(CheatOperationType.Set, "130000001", 30);
            Assert.True(Frames.Until(() => game.Get<IPointEventService>().GetPointEventByType(130000001)?.PlayerPoints == 30));
            // The DailyMightPoints ranking follows the point event's points set just above.
            var daily = Confirm(game.Get<GetOwnPlayerRankingInfoConfirmSignal>(), () => game.Get<GetOwnPlayerRankingInfoSignal>().Dispatch(RankingType.DailyMightPoints)).vo.PlayerInfo;
            Assert.Equal(30, daily.Score);
            Assert.True(daily.RankAll >= 1);
            // The bracket is 135000000, the same PlayerBracketId that the point event test reads.
            Assert.Equal(135000000, daily.Bracket.Id);
            Assert.Equal("dailyEveryone", daily.Bracket.Name);
            Assert.Equal(1, daily.Bracket.MinPlayerLevel);
            Assert.Equal(3, daily.Bracket.MaxPlayerLevel);
            var page = Confirm(game.Get<GetPlayerRankingInfoConfirmSignal>(), () => game.Get<GetPlayerRankingInfoSignal>().Dispatch(
                new GetPlayerRankingInfoVO { RankingType = RankingType.DailyMightPoints, LevelBracketId = 135000000, StartRank = 0 })).vo;
            // The own row on the event's page matches the own standing.
            Assert.Contains(page.Entries, e => e.PlayerId == me && e.Score == 30 && e.Rank == daily.RankAll);
        }

        [Fact]
        public void EachPointEventThresholdIsRewardedOnceWhenFirstReached() {
            IPointEventService events = game.Get<IPointEventService>();
            // Collects every reward notification the game sends during the loop.
            var received = new System.Collections.Generic.List<ReceivedPointEventRewardsVO>();
            Action<ReceivedPointEventRewardsVO> onReceived = received.Add;
            game.Get<PointEventRewardsReceivedSignal>().AddListener(onReceived);
            var player = game.Get<IGameEntityService>().GetOwnPlayer();
            // Resets steel to 100 through the host's console command.
            Host.Program.Run("console SteelSet 100");
            Assert.True(Frames.Until(() => player.GetSteel() == 100));
            try {
                // Points 60, 120, 10 and 150: 60 stays below the threshold of 100, 120 crosses it,
                // 10 drops back and 150 crosses it again.
                foreach (int points in new[] { 60, 120, 10, 150 }) {
                    game.Get<SetPointEventPointsCheatSignal>().Dispatch(CheatOperationType.Set, "130000002", points);
                    Assert.True(Frames.Until(() => events.GetPointEventByType(130000002)?.PlayerPoints == points));
                    // The threshold's steel (200) is in the game at once, without a sync; below it nothing comes.
                    Assert.True(Frames.Until(() => player.GetSteel() == (points == 60 ? 100 : 300), 5));
                }
            } finally { game.Get<PointEventRewardsReceivedSignal>().RemoveListener(onReceived); }
            // Only the first crossing is rewarded, so exactly one notification arrives.
            ReceivedPointEventRewardsVO reward = Assert.Single(received);
            Assert.Equal(130000002, reward.RelatedPointEventTypeId);
            // The reward names the threshold of 100 it was given for.
            Assert.Equal(100, reward.RelatedMightPointValue);
            Assert.False(reward.IsRankReward);
            Assert.Equal(101000003, Assert.Single(reward.Rewards).Reward.RewardId);
            // The service also keeps the received reward in its own list.
            Assert.Contains(reward, events.GetReceivedPointEventRewards());
        }

        [Fact]
        public void PrimeDayBuysAddUpAndEarnNoMoreThanTheOfferAllows() {
            IPrimeDaysService primeDays = game.Get<IPrimeDaysService>();
            // Remembers the current event id, so the new prime day the cheat starts can be told
            // apart.
            int eventId = primeDays.EventId;
            game.Get<ActivePrimeDayCheatSignal>().Dispatch(1);
            Assert.True(Frames.Until(() => primeDays.EventId != eventId));
            // Each step buys and then reads the server's earned count. Running totals of 50, 100,
            // 200 and 300 earn 0, 1, 2 and 2, which is one per 100, capped at 2.
            foreach ((int buy, int earned) in new[] { (50, 0), (50, 1), (100, 2), (100, 2) }) {
                // Read before the buy, so the wait can require exactly bought + buy.
                int bought = primeDays.GetPrimeDaysInfo().BoughtHC;
                game.Get<TriggerPaymentCheatSignal>().Dispatch(buy);
                Assert.True(Frames.Until(() => primeDays.GetPrimeDaysInfo().BoughtHC == bought + buy));
                Assert.Equal(earned, server.Peek(w => w.Events[me].PrimeDay.Earned));
            }
            // Once the cap is reached, no more buys are valid.
            Assert.False(primeDays.TimesCanBuyValid());
        }

        [Fact]
        public void AChestNeedsItsStarsOpensOnceADayAndLosesItsStarsWhenTheDayEnds() {
            NewChestWindow(3600);
            var (open, _) = ChestInfo();
            // The window lasts 3600, allowing 5 either way.
            Assert.InRange(open.FinishTime - open.StartTime, 3600 - 5, 3600 + 5);

            game.Get<CheatPvpRetentionChestSetStarsSignal>().Dispatch(9);
            Assert.True(Frames.Until(() => Own(p => p.PvpChestStars) == 9));
            CollectPvpRetentionChestConfirmSignal collected = game.Get<CollectPvpRetentionChestConfirmSignal>();
            // 9 stars are below the 10 required, so the chest cannot be collected.
            Assert.Equal(CommandStatusEnum.NotCollectible, Confirm(collected, () => game.Get<CollectPvpRetentionChestSignal>().Dispatch()).status);

            game.Get<CheatPvpRetentionChestSetStarsSignal>().Dispatch(12);
            Assert.True(Frames.Until(() => Own(p => p.PvpChestStars) == 12));
            // 12 stars are enough.
            Assert.Equal(CommandStatusEnum.Success, Confirm(collected, () => game.Get<CollectPvpRetentionChestSignal>().Dispatch()).status);
            game.Get<CheatPvpRetentionChestSetStarsSignal>().Dispatch(10);
            Assert.True(Frames.Until(() => Own(p => p.PvpChestStars) == 10));
            // The chest was already collected in this window, so a second collection is refused
            // even with 10 stars.
            Assert.Equal(CommandStatusEnum.NotCollectible, Confirm(collected, () => game.Get<CollectPvpRetentionChestSignal>().Dispatch()).status);

            NewChestWindow(3600);
            var (next, _) = ChestInfo();
            // A new window starts again from 0 stars and shows a running countdown.
            Assert.Equal(0, next.CurrentValue);
            Assert.True(next.FinishTime > next.StartTime);
        }

        // ---- screens: the dialogs as a player reaches them

        [Fact]
        public void TheJoinOrFoundDialogFoundsOnlyWithANameAndShowsTheNewAlliance() {
            // InBase returns the signal from the base scene's context, where this dialog is bound.
            InBase<OpenAllianceDialogSignal>().Dispatch(new OpenAllianceDialogVO());
            JoinFoundAllianceDialogView dialog = Shown<JoinFoundAllianceDialogView>();
            // Reads the FoundView's FoundButton field by reflection.
            Button found = Field<ButtonWithCostView>(dialog.FoundView, "FoundButton").GetComponent<Button>();
            // Without a name the button is disabled.
            Assert.False(found.IsInteractable());
            string name = NewName();
            Field<InputField>(dialog.FoundView, "Name").text = name;
            Assert.True(found.IsInteractable());
            // Invokes the click handler directly rather than going through input.
            found.onClick.Invoke();
            AllianceDialogView shown = Shown<AllianceDialogView>();
            Assert.Equal(name, Field<Text>(shown.LandingPage, "AllianceName").text);
            // The server records the own player as the leader.
            Assert.Equal(Leader, server.Peek(w => w.Alliances[alliance.AllianceId].Members[me]));
            Field<Button>(shown, "CloseButton").onClick.Invoke();
        }

        [Fact]
        public void ASearchedAllianceIsJoinedAfterTheConfirmationAndListsBothMembers() {
            int other = server.AddOfflinePlayer("Ally", 3);
            int id = OtherFounds(other, out string name);
            InBase<OpenAllianceDialogSignal>().Dispatch(new OpenAllianceDialogVO());
            JoinFoundAllianceDialogView dialog = Shown<JoinFoundAllianceDialogView>();
            // Invoking onEndEdit with the name starts the search as if the field had just been
            // left.
            Field<InputField>(dialog, "SearchInput").onEndEdit.Invoke(name);
            AllianceListEntryView row = null;
            // Result rows are named "Alliance " plus the alliance's name.
            Assert.True(Frames.Until(() => (row = Object.FindObjectsOfType<AllianceListEntryView>().FirstOrDefault(r => r.name == "Alliance " + name)) != null));
            Field<Button>(row, "Button").onClick.Invoke();
            // The join only happens after the confirmation dialog's JoinButton.
            Field<Button>(Shown<JoinAllianceConfirmationDialogView>(), "JoinButton").onClick.Invoke();
            AllianceDialogView shown = Shown<AllianceDialogView>();
            ClickIn(shown, "MemberListButton");
            string[] names = server.Peek(w => new[] { w.Players[me].Name, w.Players[other].Name });
            // Member rows are named "Member " plus the player's name; both members must appear.
            Assert.True(Frames.Until(() => names.All(n => shown.MemberList.GetComponentsInChildren<AllianceMemberListEntryView>().Any(r => r.name == "Member " + n))));
            Assert.Equal(Member, server.Peek(w => w.Alliances[id].Members[me]));
            Field<Button>(shown, "CloseButton").onClick.Invoke();
        }

        [Fact]
        public void TheChatViewSendsTypedMessagesInOrderButNoEmptyOneAndShowsTheOthers() {
            Found(NewName());
            int other = server.AddOfflinePlayer("Ally", 3);
            Act<ResponseJoinAllianceNetwork>(other, Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = alliance.AllianceId });
            InBase<OpenAllianceDialogSignal>().Dispatch(new OpenAllianceDialogVO { InitialPage = AllianceDialogPage.Chat });
            AllianceDialogView shown = Shown<AllianceDialogView>();
            // The chat input view, read by reflection from the chat page.
            ChatInputView input = Field<ChatInputView>(shown.Chat, "ChatInput");
            // The own messages on the server, in the order they were posted.
            Func<string[]> posted = () => server.Peek(w => w.Alliances[alliance.AllianceId].Chat.Where(m => m.PlayerId == me).Select(m => m.Text).ToArray());
            // The empty text is sent first and must not reach the server.
            foreach (string text in new[] { "", "first", "second" }) {
                Field<InputField>(input, "Input").text = text;
                Field<Button>(input, "SendButton").onClick.Invoke();
            }
            // Waits until exactly two messages have arrived.
            Assert.True(Frames.Until(() => posted().Length == 2));
            Assert.Equal(new[] { "first", "second" }, posted());
            Act<ResponsePostInAllianceChatNetwork>(other, Cmd.PostInAllianceChat, new RequestPostInAllianceChatNetwork { MessageText = "welcome" });
            Assert.True(Frames.Until(() => shown.Chat.ChatMessages.Entries.Any(m => m.Text == "welcome" && m.Type == ChatMessageType.IncomingMessage)));
            // The last three non-System entries are the own two messages followed by the incoming
            // welcome.
            Assert.Equal(new[] { "first", "second", "welcome" }, shown.Chat.ChatMessages.Entries.Where(m => m.Type != ChatMessageType.System).Select(m => m.Text).TakeLast(3));
            Field<Button>(shown, "CloseButton").onClick.Invoke();
        }

        [Fact]
        public void TheChatPageAndTheBasesPreviewListMessagesAsPostedWithTodaysTime() {
            Found(NewName());
            InBase<OpenAllianceDialogSignal>().Dispatch(new OpenAllianceDialogVO { InitialPage = AllianceDialogPage.Chat });
            AllianceDialogView shown = Shown<AllianceDialogView>();
            MainMenuPanelView panel = Object.FindObjectOfType<MainMenuPanelView>();
            panel.HideMoreMenu();   // the more menu hides the chat preview
            // The preview field of the main menu panel, read by reflection.
            AllianceChatPreviewView preview = Field<AllianceChatPreviewView>(panel, "AllianceChatPreviewView");
            Confirm(game.Get<SendChatMessageConfirmSignal>(), () => game.Get<SendChatMessageSignal>().Dispatch("hello"));
            int other = server.AddOfflinePlayer("Ally", 3);
            Act<ResponseJoinAllianceNetwork>(other, Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = alliance.AllianceId });
            Act<ResponsePostInAllianceChatNetwork>(other, Cmd.PostInAllianceChat, new RequestPostInAllianceChatNetwork { MessageText = "welcome" });
            // Each row becomes "Type Text", for example "Own hello".
            Func<Component, string[]> rows = list => list.GetComponentsInChildren<ChatMessageView>().Select(r => r.Message.Type + " " + r.Message.Text).ToArray();
            Assert.True(Frames.Until(() => rows(shown.Chat.ChatMessages).LastOrDefault() == "Other welcome"));
            // The text of the system message about the join is taken from the entries, as the game
            // words it.
            string joined = "System " + shown.Chat.ChatMessages.Entries.Last(m => m.Type == ChatMessageType.System).Text;
            Assert.Equal(new[] { "Own hello", joined, "Other welcome" }, rows(shown.Chat.ChatMessages).TakeLast(3));
            // The preview shows only the last two messages.
            Assert.True(Frames.Until(() => rows(preview).SequenceEqual(new[] { joined, "Other welcome" })));
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string time = Field<DateLocalizer>(shown.Chat.ChatMessages.GetComponentsInChildren<ChatMessageView>().Last(), "Timestamp").TextObject.text;
            // Either this minute or the one before, allowing for a minute boundary between posting
            // and reading.
            Assert.Contains(time, new[] { Localize.DateTime(now - 60), Localize.DateTime(now) });
            shown.GoBackOrClose();   // the chat page, then the dialog
            shown.GoBackOrClose();
        }

        [Fact]
        public void GoingFromTheChatPageStraightToTheMemberListClearsTheUnreadCount() {
            Found(NewName());
            int other = server.AddOfflinePlayer("Ally", 3);
            Act<ResponseJoinAllianceNetwork>(other, Cmd.JoinAlliance, new RequestJoinAllianceNetwork { AllianceId = alliance.AllianceId });
            InBase<OpenAllianceDialogSignal>().Dispatch(new OpenAllianceDialogVO { InitialPage = AllianceDialogPage.Chat });
            AllianceDialogView shown = Shown<AllianceDialogView>();
            IAllianceChatService chat = game.Get<IAllianceChatService>();
            AllianceChatPreviewView preview = Field<AllianceChatPreviewView>(Object.FindObjectOfType<MainMenuPanelView>(), "AllianceChatPreviewView");
            Act<ResponsePostInAllianceChatNetwork>(other, Cmd.PostInAllianceChat, new RequestPostInAllianceChatNetwork { MessageText = "welcome" });
            Assert.True(Frames.Until(() => chat.GetNumberOfUnseenMessages() > 0));
            ClickIn(shown, "MemberListButton");
            // Checked right after the click without waiting, so the count is already clear by
            // then.
            Assert.Equal(0, chat.GetNumberOfUnseenMessages());
            // The unread badge in the base's preview is hidden as well.
            Assert.False(Field<GameObject>(preview, "UnreadMessagesContainer").activeSelf);
            shown.GoBackOrClose();   // the member list page, then the dialog
            shown.GoBackOrClose();
        }

        [Fact]
        public void LeavingFromTheManagementPageTakesTheConfirmation() {
            int other = server.AddOfflinePlayer("Ally", 3);
            int id = OtherFounds(other, out _);
            Join(id);
            InBase<OpenAllianceDialogSignal>().Dispatch(new OpenAllianceDialogVO { InitialPage = AllianceDialogPage.Management });
            AllianceDialogView shown = Shown<AllianceDialogView>();
            Field<Button>(shown.Management, "LeaveButton").onClick.Invoke();
            Button yes = null;
            // Finds the yes button of the leave confirmation by its title key and the localized
            // yes label, waiting until it exists.
            Assert.True(Frames.Until(() => (yes = Object.FindObjectsOfType<ConfirmationDialogView>().Where(c => c.Title.Text == "alliance_confirmation_leave_title").SelectMany(c => c.GetComponentsInChildren<Button>())
                .SingleOrDefault(b => b.GetComponentsInChildren<Text>().Any(t => t.text == Localize.Text("generic_button_yes")))) != null));
            yes.onClick.Invoke();
            // shown == null holds once the dialog is destroyed, because Unity's == treats
            // destroyed objects as null.
            Assert.True(Frames.Until(() => !alliance.IsThereAnyAlliance() && shown == null));
            // Only the founder is left in the alliance.
            Assert.Equal(1, server.Peek(w => w.Alliances[id].Members.Count));
        }

        [Fact]
        public void TheRankingDialogListsTheServersOrderMarksTheOwnRowAndSwitchesBrackets() {
            // 9000 points, so the own row comes first.
            Cheat(101000006, 9000, () => Own(p => p.Inventory[101000006]) == 9000);
            InBase<OpenRankingDialogSignal>().Dispatch(RankingType.PvpPoints);
            RankingDialogView shown = Shown<RankingDialogView>();
            RankingListEntryView[] rows = null;
            // Waits for more than one row, so the own row can be compared with another.
            Assert.True(Frames.Until(() => (rows = shown.GetComponentsInChildren<RankingListEntryView>()).Length > 1));
            Assert.Equal(server.Peek(w => w.Players[me].Name), Field<Text>(rows[0], "PlayerName").text);
            Assert.True(Field<GameObject>(rows[0], "Highlight").activeSelf);
            Assert.False(Field<GameObject>(rows[1], "Highlight").activeSelf);
            int bracket = shown.BracketId;
            Field<Button>(shown, "NextRankingButton").onClick.Invoke();
            // Next shows a different bracket, and Prev returns to the first one.
            Assert.NotEqual(bracket, shown.BracketId);
            Field<Button>(shown, "PrevRankingButton").onClick.Invoke();
            Assert.Equal(bracket, shown.BracketId);
            Field<Button>(shown, "CloseButton").onClick.Invoke();
            // The dialog's last requests are answered before this one.
            Assert.True(Frames.Until(() => shown == null));
            Confirm(game.Get<GetOwnPlayerRankingInfoConfirmSignal>(), () => game.Get<GetOwnPlayerRankingInfoSignal>().Dispatch(RankingType.PvpPoints));
        }

        // ---- helpers
        /// <summary>The screen of that view once it is mediated.</summary>
        private static T Shown<T>() where T : Component {
            T view = null;
            // A Mediator on the view's GameObject shows that the mediation binder has registered
            // the view. The binder adds mediators there and injects the view in the same step.
            Assert.True(Frames.Until(() => (view = Object.FindObjectOfType<T>()) != null && view.GetComponents<strange.extensions.mediation.impl.Mediator>().Length > 0), typeof(T).Name + " not shown");
            return view;
        }

        /// <summary>From the base scene's context, where the alliance and ranking screens are bound; the base is loaded first.</summary>
        private T InBase<T>() {
            ISceneModel scenes = game.Get<ISceneModel>();
            // Loads the base scene only when another scene is active.
            if (scenes.ActiveScene != SceneEnum.BaseManagement) game.Get<LoadSceneSignal>().Dispatch(SceneEnum.BaseManagement, new System.Collections.Generic.Dictionary<string, object>(), false);
            // Waits with a limit of 60 until loading has ended in the base scene.
            Assert.True(Frames.Until(() => !scenes.IsLoading && scenes.ActiveScene == SceneEnum.BaseManagement, 60));
            // The cast to MVCSContext gives access to its injectionBinder, which hands out the
            // bound instance of T.
            return ((MVCSContext)BaseManagementContextEntryPoint.Instance.context).injectionBinder.GetInstance<T>();
        }

        private static T Field<T>(object owner, string name) {
            // Walks from the runtime type up through its base types with DeclaredOnly, because
            // private fields declared in a base class are not found through the derived type.
            for (Type t = owner.GetType(); t != null; t = t.BaseType) {
                System.Reflection.FieldInfo f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(owner);
            }
            // The exception names the field that was not found.
            throw new ArgumentException(name);
        }

        /// <summary>
        /// Single requires exactly one button with that name under the screen, and throws
        /// otherwise.
        /// </summary>
        private static void ClickIn(Component screen, string button) { screen.GetComponentsInChildren<Button>().Single(b => b.name == button).onClick.Invoke(); }


        /// <summary>
        /// Joins the text of every Text under the view with " | ", in child order.
        /// </summary>
        private static string Texts(Component view) { return string.Join(" | ", view.GetComponentsInChildren<Text>().Select(t => t.text)); }

        /// <summary>
        /// Reads the own player's state from the server world.
        /// </summary>
        private T Own<T>(Func<PlayerState, T> look) { return server.Peek(w => look(w.Players[me])); }

        /// <summary>
        /// "Band" plus the first 10 hex digits of a new GUID gives a 14-character name, unique
        /// across tests and long enough to be accepted.
        /// </summary>
        private static string NewName() { return "Band" + Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>Sets a property of the own player with the game's cheat, as the debug console does.</summary>
        private void Cheat(int property, int value, Func<bool> done) {
            // The property id is sent as a string, with the value set rather than added.
            game.Get<SetPropertyCheatSignal>().Dispatch(CheatOperationType.Set, property.ToString(), value);
            Assert.True(Frames.Until(done));
        }

        /// <summary>Ends the current chest day and starts one of the given length, with the game's cheat.</summary>
        private void NewChestWindow(int seconds) {
            game.Get<CheatPvpRetentionChestSetTimeSignal>().Dispatch(0);
            // TryGetValue is used because the server may not hold events for the player yet; the
            // wait ends once the chest's end is at or before server time.
            Assert.True(Frames.Until(() => server.Peek(w => w.Events.TryGetValue(me, out var e) && e.ChestEndTs <= server.Now)));
            // Asks for the chest once the old window is over, before the new length is set.
            ChestInfo();
            // The end is computed before the cheat: with Now at 1000 and 3600 seconds, the wait
            // needs an end of 4600 or later, which the old window cannot meet.
            int end = server.Now + seconds;
            game.Get<CheatPvpRetentionChestSetTimeSignal>().Dispatch(seconds);
            Assert.True(Frames.Until(() => server.Peek(w => w.Events[me].ChestEndTs) >= end));
        }

        private (GetPvpRetentionChestConfirmVO vo, CommandStatusEnum status) ChestInfo() {
            return Confirm(game.Get<GetPvpRetentionChestConfirmSignal>(), () => game.Get<GetPvpRetentionChestSignal>().Dispatch());
        }

        private (FoundAllianceConfirmVO vo, CommandStatusEnum status) Found(string name) {
            return Confirm(game.Get<FoundAllianceConfirmSignal>(), () => game.Get<FoundAllianceSignal>().Dispatch(new FoundAllianceVo { Name = name, Description = "tests" }));
        }

        private (JoinAllianceConfirmVo vo, CommandStatusEnum status) Join(int allianceId) {
            return Confirm(game.Get<JoinAllianceConfirmSignal>(), () => game.Get<JoinAllianceSignal>().Dispatch(new JoinAllianceVO { AllianceId = allianceId }));
        }

        /// <summary>
        /// Sends the request to the server as that player and returns the typed response; the game
        /// sees only what the server then pushes.
        /// </summary>
        private T Act<T>(int player, Cmd command, IProtoBuf request) where T : IProtoBuf, new() { return server.ActAs<T>(player, command, request); }

        /// <summary>The other player founds an alliance (for free) on the server; returns its id.</summary>
        private int OtherFounds(int other, out string name) {
            name = NewName();
            // CreateForFree, so the other player needs no currency.
            ResponseCreateAllianceNetwork res = Act<ResponseCreateAllianceNetwork>(other, Cmd.CreateAlliance, new RequestCreateAllianceNetwork { AllianceName = name, CreateForFree = true });
            Assert.Equal(Code.OK, res.StatusCode.Value);
            return res.Alliance.AllianceId;
        }

        private void ChangeRank(int by, int member, int rank) {
            // The rank change is made by player `by` directly on the server, with the rank id as
            // the target.
            Assert.Equal(Code.OK, Act<ResponseChangeMemberRankNetwork>(by, Cmd.ChangeMemberRank, new RequestChangeMemberRankNetwork { MemberId = member, TargetRankXmlId = rank }).StatusCode.Value);
        }

        /// <summary>Sends through the game and waits for its confirm signal.</summary>
        private static (TVo vo, CommandStatusEnum status) Confirm<TVo>(Signal<TVo, CommandStatusEnum> confirm, Action send) {
            bool done = false;
            TVo got = default(TVo);
            // Failed is only a starting value and is never returned, because a missing
            // confirmation fails the wait first.
            CommandStatusEnum result = CommandStatusEnum.Failed;
            // Only the first confirmation after the send is taken; later ones on the shared signal
            // are ignored.
            Action<TVo, CommandStatusEnum> listener = (vo, status) => { if (!done) { done = true; got = vo; result = status; } };
            // The listener is added before sending, so a confirmation dispatched while the request
            // is being sent is still caught.
            confirm.AddListener(listener);
            try {
                send();
                // The failure message names the signal that never confirmed.
                Assert.True(Frames.Until(() => done), "no confirmation from " + confirm.GetType().Name);
            } finally { confirm.RemoveListener(listener); }
            return (got, result);
        }
    }
}
