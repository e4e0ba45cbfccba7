// Stand-in for the game server's timed events: point events (a "pointeventpoints" cheat starts the
// event of that type when none runs for the player), prime days (started by the "activeprimeday"
// cheat; hard currency bought while one runs earns the day's rewards), and the daily window of the
// PvP retention chest ("pvpretentionchest setstars|settime" cheats). Also the test hooks that let a
// second player act without a connection and let a test look at what the server holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents.Pointevent;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents.Primeday;
using Gen.Com.Elroria.Rts.Entities.Player;
using Gen.Com.Elroria.Rts.Highscores;
using Gen.Com.Elroria.Rts.Xml.Object;
using SilentOrbit.ProtocolBuffers;
using Cmd = Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType;
using Code = Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType;
using RewardType = Gen.Com.Elroria.Rts.Commands.Data.DataGenericRewardTypeNetwork.DataGenericRewardTypeType;

namespace Stubs.GameServer
{
    public class PointEventState
    {
        public int Id;
        public int TypeId;
        public int BracketId;
        public int EndTs;
        public long Points;
        /// <summary>The highest threshold already rewarded.</summary>
        public long RewardedUpTo;
    }

    public class PrimeDayState
    {
        public int EventId;
        public int SetId;
        public int DayId;
        public int EndTs;
        public int BoughtHC;
        /// <summary>How often the offer was earned so far.</summary>
        public int Earned;
    }

    public class PlayerEventsState
    {
        public List<PointEventState> PointEvents = new List<PointEventState>();
        public PrimeDayState PrimeDay;
        public int ChestEndTs;
        public bool ChestReceived;
    }

    public partial class GameServer
    {
        private const int DayLength = 86400;
        private const int DailyPointEvent = 130000001, WeeklyPointEvent = 130000002, AlliancePointEvent = 130000003;

        // ---- test hooks

        /// <summary>Test hook: a new player of the given level who plays without a connection; returns its id.</summary>
        public int AddOfflinePlayer(string namePrefix, int level)
        {
            lock (sync)
            {
                PlayerState p = CreatePlayer(null, 0, "en", namePrefix);
                XElement l = catalog.PlayerLevel(level);
                if (l != null) p.Inventory[PlayerXp] = GameCatalog.Num(l, "requiredXp");
                p.SyncedLevel = catalog.PlayerLevelForXp(Value(p.Inventory, PlayerXp));
                return p.Id;
            }
        }

        /// <summary>
        /// Test hook: runs one request as that player, as its own client would send it; pushes it
        /// causes for others go out as usual. Returns the reply.
        /// </summary>
        public TReply ActAs<TReply>(int playerId, Cmd command, IProtoBuf request) where TReply : IProtoBuf, new()
        {
            Session self = new Session { PlayerId = playerId, Closed = true };
            List<Outgoing> outgoing = new List<Outgoing>();
            lock (sync)
            {
                Dispatch(new Call(this, self, (int)command, request.ToBytes(), outgoing));
                if (settings.DataFile != null) world.Save(settings.DataFile);
            }
            byte[] reply = outgoing.Where(o => o.To == self).Select(o => o.Body).FirstOrDefault() ?? new byte[0];
            foreach (Outgoing o in outgoing.Where(o => o.To != self)) Send(o);
            return (TReply)new TReply().ToObject(reply);
        }

        /// <summary>Test hook: reads what the server holds, under the server's lock.</summary>
        public T Peek<T>(Func<GameWorld, T> look)
        {
            lock (sync) return look(world);
        }

        private PlayerEventsState Events(PlayerState p)
        {
            PlayerEventsState e;
            if (!world.Events.TryGetValue(p.Id, out e)) world.Events[p.Id] = e = new PlayerEventsState();
            return e;
        }

        /// <summary>The cheats of this file; false for any other cheat name.</summary>
        private bool EventCheat(Call c, PlayerState p, string name, List<string> a, Func<int, double> number, ResponseCheatNetwork res)
        {
            if (name == "pointeventpoints" && a.Count >= 4 && !double.IsNaN(number(2)) && !double.IsNaN(number(3)))
            {
                PointEventState ev = PointEvent(c, p, (int)number(2), true);
                if (ev == null) res.StatusCode = Status(Code.INVALID_INPUT);
                else if (SetEventPoints(c, p, ev, (long)Apply(a[1], ev.Points, number(3))))
                {
                    res.EntityUpdates.Add(PlayerUpdate(p, false));
                    res.EntityUpdates.Add(BaseUpdate(p, false));
                    res.EntityUpdates.Add(StorageUpdate(p, false));
                }
            }
            else if (name == "activeprimeday" && !double.IsNaN(number(1)))
            {
                if (!StartPrimeDay(c, p, (int)number(1))) res.StatusCode = Status(Code.INVALID_INPUT);
            }
            else if (name == "pvpretentionchest" && a.Count >= 3 && !double.IsNaN(number(2)))
            {
                PlayerEventsState e = ChestWindow(p);
                if (a[1] == "setstars") p.PvpChestStars = Math.Max(0, (int)number(2));
                else if (a[1] == "settime") e.ChestEndTs = Now + Math.Max(0, (int)number(2));
                else res.StatusCode = Status(Code.INVALID_INPUT);
            }
            else
                return false;
            return true;
        }

        // ---- point events

        /// <summary>
        /// The running event of the type (ended ones are dropped); with start, a new one begins
        /// when the player's level is within the event's levels and a bracket of it fits the
        /// player, and the client is told.
        /// </summary>
        private PointEventState PointEvent(Call c, PlayerState p, int typeId, bool start)
        {
            PlayerEventsState e = Events(p);
            e.PointEvents.RemoveAll(x => x.EndTs <= Now);
            PointEventState ev = e.PointEvents.FirstOrDefault(x => x.TypeId == typeId);
            XElement type = catalog.Get(typeId);
            if (ev != null || !start || type == null || type.Name.LocalName != "event" || GameCatalog.Str(type, "type") == "primeday") return ev;
            int max = GameCatalog.Int(type, "maxPlayerLevelId");
            if (p.SyncedLevel < catalog.LevelNumber(GameCatalog.Int(type, "minPlayerLevelId")) || max != 0 && p.SyncedLevel > catalog.LevelNumber(max)) return null;
            XElement bracket = catalog.All("pointeventbracket").FirstOrDefault(b => GameCatalog.Int(b, "eventId") == typeId && InBracket(catalog.Get(GameCatalog.Int(b, "levelBracketId")), p.SyncedLevel));
            if (bracket == null) return null;
            ev = new PointEventState { Id = world.NextEventId++, TypeId = typeId, BracketId = GameCatalog.Int(bracket, "id"), EndTs = Now + (typeId == WeeklyPointEvent ? 7 : 1) * DayLength };
            e.PointEvents.Add(ev);
            c.Push(p.Id, Cmd.PointEventStart, Started(ev));
            return ev;
        }

        /// <summary>What the client is told of a point event as it starts: its type, bracket, end and rewards.</summary>
        private ResponsePointEventStartNetwork Started(PointEventState ev)
        {
            ResponsePointEventStartNetwork started = new ResponsePointEventStartNetwork
            {
                StatusCode = Status(Code.OK),
                EventId = ev.Id,
                EventTypeId = ev.TypeId,
                ActiveConditionId = GameCatalog.Int(catalog.All("pointeventcondition").FirstOrDefault(), "id"),
                LeagueId = ev.BracketId,
                EventEndTimestamp = ev.EndTs
            };
            foreach (XElement step in catalog.Get(ev.BracketId).Elements("pointeventstep"))
                foreach (KeyValuePair<int, double> r in catalog.Rewards(step))
                    if (GameCatalog.Str(step, "type") == "threshold")
                        started.ThresholdRewards.Add(new DataPointEventThresholdRewardNetwork { XmlId = r.Key, Amount = (int)r.Value, RequiredPoints = (long)GameCatalog.Num(step, "requiredPoints") });
                    else
                        started.RankRewards.Add(new DataPointEventRankRewardNetwork { XmlId = r.Key, Amount = (int)r.Value, RequiredRank = GameCatalog.Int(step, "topXValue") });
            return started;
        }

        /// <summary>At the end of a login's first sync: the running point events with their points and the running prime day, as told when they started.</summary>
        private void PushRunningEvents(Call c, PlayerState p)
        {
            PlayerEventsState e = Events(p);
            e.PointEvents.RemoveAll(x => x.EndTs <= Now);
            foreach (PointEventState ev in e.PointEvents)
            {
                c.Push(p.Id, Cmd.PointEventStart, Started(ev));
                c.Push(p.Id, Cmd.UpdatePointEvent, new ResponseUpdatePointEventNetwork { StatusCode = Status(Code.OK), EventId = ev.Id, NewPoints = ev.Points });
            }
            if (e.PrimeDay != null && e.PrimeDay.EndTs > Now) PushPrimeDay(c, p);
        }

        /// <summary>Sets the points, tells the client, and rewards each threshold reached for the first time; true when one was.</summary>
        private bool SetEventPoints(Call c, PlayerState p, PointEventState ev, long points)
        {
            ev.Points = Math.Max(0, points);
            c.Push(p.Id, Cmd.UpdatePointEvent, new ResponseUpdatePointEventNetwork { StatusCode = Status(Code.OK), EventId = ev.Id, NewPoints = ev.Points });
            IEnumerable<XElement> reached = catalog.Get(ev.BracketId).Elements("pointeventstep")
                .Where(s => GameCatalog.Str(s, "type") == "threshold" && GameCatalog.Num(s, "requiredPoints") > ev.RewardedUpTo && GameCatalog.Num(s, "requiredPoints") <= ev.Points)
                .OrderBy(s => GameCatalog.Num(s, "requiredPoints")).ToList();
            RewardType type = ev.TypeId == WeeklyPointEvent ? RewardType.WeeklyPointEventThresholdReward
                : ev.TypeId == AlliancePointEvent ? RewardType.AlliancePointEventThresholdReward : RewardType.DailyPointEventThresholdReward;
            foreach (XElement step in reached)
            {
                List<KeyValuePair<int, double>> rewards = catalog.Rewards(step);
                Give(p, rewards);
                ev.RewardedUpTo = (long)GameCatalog.Num(step, "requiredPoints");
                ResponseGenericRewardNetwork message = new ResponseGenericRewardNetwork
                {
                    StatusCode = Status(Code.OK),
                    Type = new DataGenericRewardTypeNetwork { Value = type },
                    AdditionalParameters = "{\"RequiredPoints\":" + ev.RewardedUpTo + "}"
                };
                message.Rewards.AddRange(rewards.Select(r => new DataCfgRewardNetwork { XmlId = r.Key, Amount = (int)r.Value }));
                c.Push(p.Id, Cmd.GenericReward, message);
            }
            return reached.Any();
        }

        /// <summary>Is the level within the level bracket (no highest level: open above)?</summary>
        private bool InBracket(XElement levelBracket, int level)
        {
            int max = GameCatalog.Int(levelBracket, "maxPlayerLevelId");
            return levelBracket != null && catalog.LevelNumber(GameCatalog.Int(levelBracket, "minPlayerLevelId")) <= level && (max == 0 || level <= catalog.LevelNumber(max));
        }

        /// <summary>The players ranked in the point event of the highscore type (in the point event or level bracket, if one is given).</summary>
        private List<PlayerState> RankedInEvent(DataHighscoresNetwork.DataHighscoresType type, int bracketId)
        {
            int typeId = type == DataHighscoresNetwork.DataHighscoresType.WeeklyPointEvent ? WeeklyPointEvent
                : type == DataHighscoresNetwork.DataHighscoresType.AlliancePointEvent ? AlliancePointEvent : DailyPointEvent;
            XElement bracket = catalog.Get(bracketId);
            return world.Players.Values.Select(x => new { x, ev = PointEventOf(x, typeId) })
                .Where(r => r.ev != null && (bracket == null || r.ev.BracketId == bracketId || GameCatalog.Int(catalog.Get(r.ev.BracketId), "levelBracketId") == bracketId))
                .OrderByDescending(r => r.ev.Points).ThenBy(r => r.x.Id).Select(r => r.x).ToList();
        }

        private PointEventState PointEventOf(PlayerState p, int typeId)
        {
            PlayerEventsState e;
            return world.Events.TryGetValue(p.Id, out e) ? e.PointEvents.FirstOrDefault(x => x.TypeId == typeId && x.EndTs > Now) : null;
        }

        /// <summary>A player's score in a highscore: PvP points, or the points of the running point event.</summary>
        private long Score(PlayerState p, DataHighscoresNetwork type)
        {
            if (type == null || type.Value == DataHighscoresNetwork.DataHighscoresType.PvpPoints) return (long)Value(p.Inventory, PvpPoints);
            PointEventState ev = PointEventOf(p, type.Value == DataHighscoresNetwork.DataHighscoresType.WeeklyPointEvent ? WeeklyPointEvent
                : type.Value == DataHighscoresNetwork.DataHighscoresType.AlliancePointEvent ? AlliancePointEvent : DailyPointEvent);
            return ev == null ? 0 : ev.Points;
        }

        // ---- prime days

        private bool StartPrimeDay(Call c, PlayerState p, int dayId)
        {
            XElement set = catalog.All("primedayset").FirstOrDefault(s => s.Elements("primeday").Any(d => GameCatalog.Int(d, "primeDayId") == dayId));
            if (set == null) return false;
            Events(p).PrimeDay = new PrimeDayState { EventId = world.NextEventId++, SetId = GameCatalog.Int(set, "id"), DayId = dayId, EndTs = Now + DayLength };
            PushPrimeDay(c, p);
            return true;
        }

        private void PushPrimeDay(Call c, PlayerState p)
        {
            PrimeDayState d = Events(p).PrimeDay;
            c.Push(p.Id, Cmd.PrimeDay, new ResponsePrimeDayNetwork
            {
                StatusCode = Status(Code.OK),
                EventId = d.EventId,
                ActivePrimeDaySetId = d.SetId,
                EventEndTimestamp = d.EndTs,
                PrimeDayEntityView = new DataIPrimeDayEntityViewNetwork { ActivePrimeDay = d.DayId, BoughtHC = d.BoughtHC }
            });
        }

        /// <summary>
        /// Hard currency bought while a prime day runs: each full hardCurrencyToBuy earns the day's
        /// rewards once, at most countBuyable times.
        /// </summary>
        private void PrimeDayPurchase(Call c, PlayerState p, int hardCurrency)
        {
            PrimeDayState d = Events(p).PrimeDay;
            if (d == null || d.EndTs <= Now || hardCurrency <= 0) return;
            XElement day = catalog.Get(d.SetId).Elements("primeday").First(x => GameCatalog.Int(x, "primeDayId") == d.DayId);
            d.BoughtHC += hardCurrency;
            int price = GameCatalog.Int(day, "hardCurrencyToBuy"), limit = GameCatalog.Int(day, "countBuyable");
            int earned = price <= 0 ? 0 : limit > 0 ? Math.Min(limit, d.BoughtHC / price) : d.BoughtHC / price;
            PushPrimeDay(c, p);
            if (earned <= d.Earned) return;
            ResponsePrimeDayRewardNetwork reward = new ResponsePrimeDayRewardNetwork { StatusCode = Status(Code.OK), PrimeDaySetId = d.SetId, PrimeDayId = d.DayId, RewardCount = earned - d.Earned };
            for (; d.Earned < earned; d.Earned++) Give(p, catalog.Rewards(day));
            reward.EntityUpdates.Add(PlayerUpdate(p, false));
            reward.EntityUpdates.Add(BaseUpdate(p, false));
            reward.EntityUpdates.Add(StorageUpdate(p, false));
            c.Push(p.Id, Cmd.PrimeDayReward, reward);
        }

        // ---- PvP retention chest: one chest a day; when the day ends unopened, its stars are gone

        private PlayerEventsState ChestWindow(PlayerState p)
        {
            PlayerEventsState e = Events(p);
            if (e.ChestEndTs > Now) return e;
            if (e.ChestEndTs != 0) p.PvpChestStars = 0;
            e.ChestEndTs = Now + DayLength;
            e.ChestReceived = false;
            return e;
        }
    }
}
