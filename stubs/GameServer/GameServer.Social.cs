// Stand-in for the game server's social and account features: alliances (with chat and member
// events pushed to the other members), rankings, mailbox, quests, player names, cheats, PvP
// matches, and the payment commands 1012-1015 of the core payment module.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Com.Quabeto.Core.Protocol.Payment.Mobile;
using Com.Quabeto.Core.Protocol.Player;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Highscore;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Player;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Quest;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using Gen.Com.Elroria.Rts.Commands.Requests.Highscore;
using Gen.Com.Elroria.Rts.Commands.Requests.Mailbox;
using Gen.Com.Elroria.Rts.Commands.Requests.Player;
using Gen.Com.Elroria.Rts.Commands.Requests.Quest;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Rts.Entities.Alliance;
using Gen.Com.Elroria.Rts.Entities.Player;
using Gen.Com.Elroria.Rts.Entities.Pvp;
using Gen.Com.Elroria.Rts.Events.Primetimes;
using Gen.Com.Elroria.Rts.Highscores;
using Gen.Com.Elroria.Rts.Mailbox;
using Gen.Com.Elroria.Rts.Xml.Object;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using Newtonsoft.Json;
using SilentOrbit.ProtocolBuffers;
using Cmd = Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType;
using Code = Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType;
using EventType = Gen.Com.Elroria.Rts.Entities.Alliance.DataAllianceEventTypeNetwork.DataAllianceEventTypeType;

namespace Stubs.GameServer
{
    public partial class GameServer
    {
        private const int AllianceCost = 101007001;
        private const int AllianceRequiredLevel = 101007002;
        private const int AllianceMaxMembers = 101007003;
        private const int ChatKept = 50;

        private bool DispatchSocial(Call c, PlayerState p)
        {
            switch ((Cmd)c.Command)
            {
                case Cmd.AllianceInfo: AllianceInfo(c, p); return true;
                case Cmd.CreateAlliance: CreateAlliance(c, p); return true;
                case Cmd.RecommendedAlliances: Recommended(c, p); return true;
                case Cmd.AllianceSearchByName: SearchAlliance(c, p); return true;
                case Cmd.AlliancePublicInfo: AlliancePublicInfo(c, p); return true;
                case Cmd.AllianceMemberList: AllianceMembers(c, p); return true;
                case Cmd.AllianceInternalInfo: AllianceInternal(c, p); return true;
                case Cmd.JoinAlliance: JoinAlliance(c, p); return true;
                case Cmd.LeaveAlliance: LeaveAlliance(c, p); return true;
                case Cmd.KickMember: KickMember(c, p); return true;
                case Cmd.ChangeMemberRank: ChangeRank(c, p); return true;
                case Cmd.ChangeExternalAllianceDescription: ChangeDescription(c, p, false); return true;
                case Cmd.ChangeInternalAllianceDescription: ChangeDescription(c, p, true); return true;
                case Cmd.PostInAllianceChat: PostChat(c, p); return true;
                case Cmd.HighscoreInfo: Highscore(c, p); return true;
                case Cmd.HighscoreOwnPlayerInfo: OwnRank(c, p); return true;
                case Cmd.HighscoreAllianceInfo: AllianceHighscore(c, p); return true;
                case Cmd.DeleteMessages: DeleteMessages(c, p); return true;
                case Cmd.BattleLogRead: ReadBattleLog(c, p); return true;
                case Cmd.QuestCollectRewards: CollectQuest(c, p); return true;
                case Cmd.SetPlayerName: SetName(c, p); return true;
                case Cmd.Cheat: Cheat(c, p); return true;
                case Cmd.FindPvpOpponent: FindOpponent(c, p); return true;
                case Cmd.GetOldPvpOpponent: OldOpponent(c, p); return true;
                case Cmd.CancelFindPvpOpponent: p.PvpOpponentId = 0; c.Reply(Reply<ResponseCancelFindPvpOpponentNetwork>(c.RequestId)); return true;
                case Cmd.StartPvpBattle: StartPvp(c, p); return true;
                case Cmd.ExecutePvpBattle: ExecutePvp(c, p); return true;
                case Cmd.SavePvpBattleReplay: SaveReplay(c, p); return true;
                case Cmd.GetBattleReplay: GetReplay(c, p); return true;
                case Cmd.PvpRetentionChestInfo: ChestInfo(c, p); return true;
                case Cmd.PvpRetentionChestCollect: ChestCollect(c, p); return true;
            }
            return false;
        }

        // ---- alliances

        private int Rank(string name, int fallbackNumber)
        {
            XElement rank = catalog.All("alliancerank").FirstOrDefault(r => GameCatalog.Str(r, "name") == name);
            return rank != null ? GameCatalog.Int(rank, "id") : 136000000 + fallbackNumber;
        }

        private int LeaderRank { get { return Rank("leader", 1); } }
        private int MemberRank { get { return Rank("member", 3); } }

        private int RankNumber(int rankId)
        {
            XElement rank = catalog.Get(rankId);
            return rank == null ? rankId % 1000 : GameCatalog.Int(rank, "rank");
        }

        /// <summary>May the rank use the right on a member of the target rank (applicableBelowRank: target rank number at least that)?</summary>
        private bool HasRight(int rankId, string right, int targetRankId)
        {
            XElement rank = catalog.Get(rankId);
            XElement granted = rank == null ? null : rank.Elements("right").FirstOrDefault(r => GameCatalog.Str(r, "name") == right);
            if (rank == null) return RankNumber(rankId) == 1;
            return granted != null && RankNumber(targetRankId) >= GameCatalog.Int(granted, "applicableBelowRank");
        }

        private int MemberCap { get { return (int)catalog.Constant(AllianceMaxMembers, 20); } }

        private AllianceState AllianceOf(PlayerState p)
        {
            AllianceState a;
            return p.AllianceId != 0 && world.Alliances.TryGetValue(p.AllianceId, out a) ? a : null;
        }

        private DataAllianceChatMessageViewNetwork ChatView(ChatState m)
        {
            return new DataAllianceChatMessageViewNetwork
            {
                MessageId = m.Id,
                Timestamp = m.Timestamp,
                PlayerId = m.PlayerId,
                PlayerName = m.PlayerName,
                XmlRankId = m.RankId,
                MessageText = m.Text,
                Type = new DataAllianceEventTypeNetwork { Value = (EventType)m.Type }
            };
        }

        private DataIAllianceFullViewNetwork AllianceView(AllianceState a, bool withChat)
        {
            DataIAllianceFullViewNetwork view = new DataIAllianceFullViewNetwork
            {
                AllianceId = a.Id,
                AllianceName = a.Name,
                ExternalDescription = a.ExternalDescription ?? "",
                MemberCount = a.Members.Count
            };
            if (withChat) view.ChatMessages.AddRange(a.Chat.Skip(Math.Max(0, a.Chat.Count - 20)).Select(ChatView));
            return view;
        }

        private List<DataIAllianceMemberViewNetwork> MemberViews(AllianceState a)
        {
            return a.Members.Where(m => world.Players.ContainsKey(m.Key)).Select(m => world.Players[m.Key]).OrderBy(m => RankNumber(a.Members[m.Id])).ThenBy(m => m.Id)
                .Select(m => new DataIAllianceMemberViewNetwork
                {
                    MemberId = m.Id,
                    MemberName = m.Name,
                    Level = m.SyncedLevel,
                    RankId = a.Members[m.Id],
                    PvpPoints = (int)Value(m.Inventory, PvpPoints)
                }).ToList();
        }

        private DataIRecommendedAllianceViewNetwork RecommendedView(AllianceState a)
        {
            return new DataIRecommendedAllianceViewNetwork { AllianceId = a.Id, AllianceName = a.Name, MemberCount = a.Members.Count, MemberCap = MemberCap };
        }

        private DataEntityUpdateNetwork AllianceUpdate(AllianceState a)
        {
            return Update(Token((int)DataEntityTypeNetwork.DataEntityTypeType.ALLIANCE, a.Id, -1), null, true,
                new Dictionary<int, double> { { AllianceMaxMembers, MemberCap } });
        }

        /// <summary>Adds a chat entry and pushes it to the online members except the one who caused it.</summary>
        private ChatState Chat(Call c, AllianceState a, PlayerState from, EventType type, string text)
        {
            ChatState m = new ChatState
            {
                Id = world.NextMessageId++,
                Timestamp = Now,
                PlayerId = from.Id,
                PlayerName = from.Name,
                RankId = a.Members.ContainsKey(from.Id) ? a.Members[from.Id] : 0,
                Text = text,
                Type = (int)type
            };
            a.Chat.Add(m);
            if (a.Chat.Count > ChatKept) a.Chat.RemoveAt(0);
            foreach (int member in a.Members.Keys.Where(id => id != from.Id))
                c.Push(member, Cmd.AllianceChatEvent, new ResponseAllianceChatEventNetwork { StatusCode = Status(Code.OK), Message = ChatView(m) });
            return m;
        }

        private void MemberEvent(Call c, int playerId, EventType type)
        {
            c.Push(playerId, Cmd.AllianceMemberEvent, new ResponseAllianceMemberEventNetwork { StatusCode = Status(Code.OK), EventType = new DataAllianceEventTypeNetwork { Value = type } });
        }

        private void AllianceInfo(Call c, PlayerState p)
        {
            AllianceState a = AllianceOf(p);
            ResponseAllianceInfoNetwork res = Reply<ResponseAllianceInfoNetwork>(c.RequestId, a == null ? Code.INVALID_ALLIANCE : Code.OK);
            if (a != null)
            {
                res.Alliance = AllianceView(a, true);
                res.AllianceMembers.AddRange(MemberViews(a));
                res.EntityUpdates.Add(AllianceUpdate(a));
            }
            c.Reply(res);
        }

        /// <summary>Names are 3 to 20 letters, digits, spaces, '-' or '_', not only digits, and unique.</summary>
        private Code CheckName(string name, Func<string, bool> taken, int max)
        {
            if (name == null || name.Trim().Length < 3) return Code.TOO_SHORT;
            if (name.Trim().Length > max) return Code.TOO_LONG;
            if (Regex.IsMatch(name.Trim(), "^[0-9 ]+$")) return Code.IS_NUMBER;
            if (!Regex.IsMatch(name.Trim(), @"^[\p{L}\p{N} _\-]+$")) return Code.INVALID_CHARACTER;
            if (taken(name.Trim())) return Code.NAME_ALREADY_TAKEN;
            return Code.OK;
        }

        private void CreateAlliance(Call c, PlayerState p)
        {
            RequestCreateAllianceNetwork req = c.Read<RequestCreateAllianceNetwork>();
            Code code = p.AllianceId != 0 ? Code.INVALID_ALLIANCE
                : p.SyncedLevel < (int)catalog.Constant(AllianceRequiredLevel, 1) ? Code.INVALID_RIGHT
                : CheckName(req.AllianceName, n => world.Alliances.Values.Any(a => string.Equals(a.Name, n, StringComparison.OrdinalIgnoreCase)), 20);
            if (code == Code.OK && (req.ExternalDescription ?? "").Length > 500) code = Code.TOO_LONG;
            if (code == Code.OK && !req.CreateForFree)
                code = TryPay(p, With(new List<KeyValuePair<int, double>>(), (int)catalog.Constant(AllianceCost, 0)));
            ResponseCreateAllianceNetwork res = Reply<ResponseCreateAllianceNetwork>(req.RequestId, code);
            if (code == Code.OK)
            {
                AllianceState a = new AllianceState { Id = world.NextAllianceId++, Name = req.AllianceName.Trim(), ExternalDescription = req.ExternalDescription ?? "", InternalDescription = "" };
                a.Members[p.Id] = LeaderRank;
                world.Alliances[a.Id] = a;
                p.AllianceId = a.Id;
                p.AllianceRankId = LeaderRank;
                res.Alliance = AllianceView(a, true);
                res.AllianceMember = MemberViews(a)[0];
                res.EntityUpdates.Add(AllianceUpdate(a));
                res.EntityUpdates.Add(PlayerUpdate(p, false));
            }
            c.Reply(res);
        }

        private void Recommended(Call c, PlayerState p)
        {
            ResponseRecommendedAlliancesNetwork res = Reply<ResponseRecommendedAlliancesNetwork>(c.RequestId);
            res.RecommendedAlliances.AddRange(world.Alliances.Values.Where(a => a.Id != p.AllianceId && a.Members.Count < MemberCap)
                .OrderByDescending(a => a.Members.Count).Take(10).Select(RecommendedView));
            c.Reply(res);
        }

        private void SearchAlliance(Call c, PlayerState p)
        {
            RequestAllianceSearchByNameNetwork req = c.Read<RequestAllianceSearchByNameNetwork>();
            AllianceState a = world.Alliances.Values.FirstOrDefault(x => string.Equals(x.Name, (req.Name ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
            ResponseAllianceSearchByNameNetwork res = Reply<ResponseAllianceSearchByNameNetwork>(req.RequestId, a == null ? Code.INVALID_ALLIANCE : Code.OK);
            if (a != null) res.Alliance = RecommendedView(a);
            c.Reply(res);
        }

        private void AlliancePublicInfo(Call c, PlayerState p)
        {
            RequestAlliancePublicInfoNetwork req = c.Read<RequestAlliancePublicInfoNetwork>();
            AllianceState a;
            world.Alliances.TryGetValue(req.AllianceId, out a);
            ResponseAlliancePublicInfoNetwork res = Reply<ResponseAlliancePublicInfoNetwork>(req.RequestId, a == null ? Code.INVALID_ALLIANCE : Code.OK);
            if (a != null)
            {
                List<DataIAllianceMemberViewNetwork> members = MemberViews(a);
                res.Alliance = AllianceView(a, false);
                res.LeaderName = members.Where(m => m.RankId == LeaderRank).Select(m => m.MemberName).FirstOrDefault() ?? "";
                res.AveragePvpPoints = members.Count == 0 ? 0 : members.Average(m => (double)m.PvpPoints);
            }
            c.Reply(res);
        }

        private void AllianceMembers(Call c, PlayerState p)
        {
            RequestAllianceMemberListNetwork req = c.Read<RequestAllianceMemberListNetwork>();
            AllianceState a;
            world.Alliances.TryGetValue(req.AllianceId != 0 ? req.AllianceId : p.AllianceId, out a);
            ResponseAllianceMemberListNetwork res = Reply<ResponseAllianceMemberListNetwork>(req.RequestId, a == null ? Code.INVALID_ALLIANCE : Code.OK);
            if (a != null) res.Members.AddRange(MemberViews(a));
            c.Reply(res);
        }

        private void AllianceInternal(Call c, PlayerState p)
        {
            AllianceState a = AllianceOf(p);
            ResponseAllianceInternalInfoNetwork res = Reply<ResponseAllianceInternalInfoNetwork>(c.RequestId, a == null ? Code.INVALID_ALLIANCE : Code.OK);
            if (a != null) res.AllianceInternalView = new DataIAllianceInternalViewNetwork { InternalDescription = a.InternalDescription ?? "" };
            c.Reply(res);
        }

        private void JoinAlliance(Call c, PlayerState p)
        {
            RequestJoinAllianceNetwork req = c.Read<RequestJoinAllianceNetwork>();
            AllianceState a;
            world.Alliances.TryGetValue(req.AllianceId, out a);
            Code code = a == null || p.AllianceId != 0 ? Code.INVALID_ALLIANCE : a.Members.Count >= MemberCap ? Code.ALLIANCE_FULL : Code.OK;
            ResponseJoinAllianceNetwork res = Reply<ResponseJoinAllianceNetwork>(req.RequestId, code);
            if (code == Code.OK)
            {
                a.Members[p.Id] = MemberRank;
                p.AllianceId = a.Id;
                p.AllianceRankId = MemberRank;
                Chat(c, a, p, EventType.JOIN, "");
                foreach (int member in a.Members.Keys.Where(id => id != p.Id)) MemberEvent(c, member, EventType.JOIN);
                res.Alliance = AllianceView(a, true);
                res.AllianceMembers.AddRange(MemberViews(a));
                res.EntityUpdates.Add(AllianceUpdate(a));
            }
            c.Reply(res);
        }

        /// <summary>Takes the player out; a leaving leader hands over to the highest ranked, longest member; an empty alliance is dissolved.</summary>
        private void RemoveMember(Call c, AllianceState a, PlayerState p, EventType type)
        {
            bool wasLeader = a.Members[p.Id] == LeaderRank;
            Chat(c, a, p, type, "");
            a.Members.Remove(p.Id);
            p.AllianceId = 0;
            p.AllianceRankId = 0;
            foreach (int member in a.Members.Keys) MemberEvent(c, member, EventType.LEAVE);
            if (a.Members.Count == 0)
                world.Alliances.Remove(a.Id);
            else if (wasLeader)
            {
                int heir = a.Members.OrderBy(m => RankNumber(m.Value)).ThenBy(m => m.Key).First().Key;
                a.Members[heir] = LeaderRank;
                world.Players[heir].AllianceRankId = LeaderRank;
                MemberEvent(c, heir, EventType.PROMOTE);
            }
        }

        private void LeaveAlliance(Call c, PlayerState p)
        {
            AllianceState a = AllianceOf(p);
            if (a != null) RemoveMember(c, a, p, EventType.LEAVE);
            c.Reply(Reply<ResponseLeaveAllianceNetwork>(c.RequestId, a == null ? Code.INVALID_ALLIANCE : Code.OK));
        }

        private void KickMember(Call c, PlayerState p)
        {
            RequestKickMemberNetwork req = c.Read<RequestKickMemberNetwork>();
            AllianceState a = AllianceOf(p);
            Code code = a == null ? Code.INVALID_ALLIANCE : !a.Members.ContainsKey(req.MemberId) || req.MemberId == p.Id ? Code.NOT_IN_SAME_ALLIANCE
                : !HasRight(a.Members[p.Id], "kick", a.Members[req.MemberId]) ? Code.INVALID_RIGHT : Code.OK;
            if (code == Code.OK)
            {
                PlayerState kicked = world.Players[req.MemberId];
                MemberEvent(c, kicked.Id, EventType.KICK);
                RemoveMember(c, a, kicked, EventType.KICK);
            }
            c.Reply(Reply<ResponseKickMemberNetwork>(req.RequestId, code));
        }

        /// <summary>Only the leader changes ranks; making an officer leader hands the lead over, the old leader becomes officer.</summary>
        private void ChangeRank(Call c, PlayerState p)
        {
            RequestChangeMemberRankNetwork req = c.Read<RequestChangeMemberRankNetwork>();
            AllianceState a = AllianceOf(p);
            XElement rank = catalog.Get(req.TargetRankXmlId);
            Code code = a == null ? Code.INVALID_ALLIANCE : !a.Members.ContainsKey(req.MemberId) ? Code.NOT_IN_SAME_ALLIANCE
                : a.Members[p.Id] != LeaderRank || req.MemberId == p.Id || (rank == null && catalog.All("alliancerank").Any())
                || req.TargetRankXmlId == LeaderRank && RankNumber(a.Members[req.MemberId]) != 2 ? Code.INVALID_RIGHT : Code.OK;
            if (code == Code.OK && a.Members[req.MemberId] != req.TargetRankXmlId)
            {
                if (req.TargetRankXmlId == LeaderRank) SetRank(c, a, p, a.Members[req.MemberId]);
                SetRank(c, a, world.Players[req.MemberId], req.TargetRankXmlId);
            }
            c.Reply(Reply<ResponseChangeMemberRankNetwork>(req.RequestId, code));
        }

        private void SetRank(Call c, AllianceState a, PlayerState member, int rankId)
        {
            bool promote = RankNumber(rankId) < RankNumber(a.Members[member.Id]);
            a.Members[member.Id] = rankId;
            member.AllianceRankId = rankId;
            MemberEvent(c, member.Id, promote ? EventType.PROMOTE : EventType.DEMOTE);
            Chat(c, a, member, promote ? EventType.PROMOTE : EventType.DEMOTE, "");
        }

        private void ChangeDescription(Call c, PlayerState p, bool internalText)
        {
            AllianceState a = AllianceOf(p);
            string text = internalText ? c.Read<RequestChangeInternalAllianceDescriptionNetwork>().InternalDescription : c.Read<RequestChangeExternalAllianceDescriptionNetwork>().ExternalDescription;
            Code code = a == null ? Code.INVALID_ALLIANCE : RankNumber(a.Members[p.Id]) > 2 ? Code.INVALID_RIGHT : (text ?? "").Length > 500 ? Code.TOO_LONG : Code.OK;
            if (code == Code.OK)
            {
                if (internalText) a.InternalDescription = text ?? "";
                else a.ExternalDescription = text ?? "";
            }
            IProtoBuf reply = internalText ? (IProtoBuf)Reply<ResponseChangeInternalAllianceDescriptionNetwork>(c.RequestId, code) : Reply<ResponseChangeExternalAllianceDescriptionNetwork>(c.RequestId, code);
            c.Reply(reply);
        }

        private void PostChat(Call c, PlayerState p)
        {
            RequestPostInAllianceChatNetwork req = c.Read<RequestPostInAllianceChatNetwork>();
            AllianceState a = AllianceOf(p);
            string text = (req.MessageText ?? "").Trim();
            Code code = a == null ? Code.INVALID_ALLIANCE : text.Length == 0 ? Code.TOO_SHORT : text.Length > 300 ? Code.TOO_LONG : Code.OK;
            ResponsePostInAllianceChatNetwork res = Reply<ResponsePostInAllianceChatNetwork>(req.RequestId, code);
            if (code == Code.OK)
            {
                ChatState m = Chat(c, a, p, EventType.MESSAGE, text);
                res.MessageId = m.Id;
                res.Timestamp = m.Timestamp;
            }
            c.Reply(res);
        }

        // ---- rankings (PvP points, or the points of a point event: GameServer.Events.cs)

        private XElement BracketOf(int level)
        {
            return catalog.All("levelbracket").Where(b => InBracket(b, level)).OrderBy(b => GameCatalog.Str(b, "type") == "all" ? 1 : 0).FirstOrDefault();
        }

        private List<PlayerState> Ranked(DataHighscoresNetwork type, int bracketId)
        {
            if (type != null && type.Value != DataHighscoresNetwork.DataHighscoresType.PvpPoints) return RankedInEvent(type.Value, bracketId);
            XElement bracket = catalog.Get(bracketId);
            return world.Players.Values.Where(x => bracket == null || InBracket(bracket, x.SyncedLevel))
                .OrderByDescending(x => Value(x.Inventory, PvpPoints)).ThenBy(x => x.Id).ToList();
        }

        private void Highscore(Call c, PlayerState p)
        {
            RequestHighscoreInfoNetwork req = c.Read<RequestHighscoreInfoNetwork>();
            int bracketId = req.LevelBracketId != 0 ? req.LevelBracketId : GameCatalog.Int(BracketOf(p.SyncedLevel), "id");
            List<PlayerState> ranked = Ranked(req.HighscoreType, bracketId);
            ResponseHighscoreInfoNetwork res = Reply<ResponseHighscoreInfoNetwork>(req.RequestId);
            res.LevelBracketId = bracketId;
            res.HighscoreSize = ranked.Count;
            int start = Math.Max(0, req.Rank) + 1;
            for (int rank = start; rank < start + 20 && rank <= ranked.Count; rank++)
            {
                PlayerState x = ranked[rank - 1];
                res.Entries.Add(new DataPlayerHighscoreEntryInfoNetwork { Id = x.Id, Name = x.Name, Level = x.SyncedLevel, Rank = rank, Score = Score(x, req.HighscoreType) });
            }
            c.Reply(res);
        }

        private void OwnRank(Call c, PlayerState p)
        {
            RequestHighscoreOwnPlayerInfoNetwork req = c.Read<RequestHighscoreOwnPlayerInfoNetwork>();
            ResponseHighscoreOwnPlayerInfoNetwork res = Reply<ResponseHighscoreOwnPlayerInfoNetwork>(req.RequestId);
            res.GlobalRank = Ranked(req.HighscoreType, 0).IndexOf(p) + 1;
            res.BracketRank = Ranked(req.HighscoreType, GameCatalog.Int(BracketOf(p.SyncedLevel), "id")).IndexOf(p) + 1;
            c.Reply(res);
        }

        private void AllianceHighscore(Call c, PlayerState p)
        {
            RequestHighscoreAllianceInfoNetwork req = c.Read<RequestHighscoreAllianceInfoNetwork>();
            var ranked = world.Alliances.Values.Select(a => new { a, score = a.Members.Keys.Where(world.Players.ContainsKey).Sum(id => Score(world.Players[id], req.HighscoreType)) })
                .OrderByDescending(x => x.score).ThenBy(x => x.a.Id).ToList();
            ResponseHighscoreAllianceInfoNetwork res = Reply<ResponseHighscoreAllianceInfoNetwork>(req.RequestId);
            res.LevelBracketId = req.LevelBracketId;
            res.HighscoreSize = ranked.Count;
            int start = Math.Max(0, req.Rank) + 1;
            for (int rank = start; rank < start + 20 && rank <= ranked.Count; rank++)
                res.Entries.Add(new DataAllianceHighscoreEntryInfoNetwork { Id = ranked[rank - 1].a.Id, Name = ranked[rank - 1].a.Name, Rank = rank, Score = ranked[rank - 1].score });
            c.Reply(res);
        }

        // ---- mailbox, quests, name

        private void DeleteMessages(Call c, PlayerState p)
        {
            RequestDeleteMessagesNetwork req = c.Read<RequestDeleteMessagesNetwork>();
            ResponseDeleteMessagesNetwork res = Reply<ResponseDeleteMessagesNetwork>(req.RequestId);
            foreach (int id in req.MessageIds)
                if (p.Mail.RemoveAll(m => m.Id == id) > 0) res.MessageIds.Add(id);
            if (req.MessageIds.Count > 0 && res.MessageIds.Count == 0) res.StatusCode = Status(Code.INVALID_INPUT);
            c.Reply(res);
        }

        private void ReadBattleLog(Call c, PlayerState p)
        {
            RequestBattleLogReadNetwork req = c.Read<RequestBattleLogReadNetwork>();
            MailState m = p.Mail.FirstOrDefault(x => x.Id == req.MessageId);
            ResponseBattleLogReadNetwork res = Reply<ResponseBattleLogReadNetwork>(req.RequestId, m == null ? Code.INVALID_INPUT : Code.OK);
            res.MessageId = req.MessageId;
            if (m != null)
            {
                m.IsRead = true;
                res.BattleLogView = new DataIBattleLogViewNetwork { BattleId = m.BattleId, AttackerName = m.AttackerName, DefenderName = m.DefenderName, ReplayAvailable = world.Replays.ContainsKey(m.BattleId) };
                foreach (var r in m.Rewards) res.BattleLogView.RewardedItems.Add(new DataCfgRewardNetwork { XmlId = r.Key, Amount = r.Value });
            }
            c.Reply(res);
        }

        private void CollectQuest(Call c, PlayerState p)
        {
            RequestQuestCollectRewardsNetwork req = c.Read<RequestQuestCollectRewardsNetwork>();
            QuestState q = p.Quests.FirstOrDefault(x => x.QuestId == req.QuestId);
            ResponseQuestCollectRewardsNetwork res = Reply<ResponseQuestCollectRewardsNetwork>(req.RequestId, q == null || q.State != 2 ? Code.INVALID_INPUT : Code.OK);
            int newLevel = 0;
            if (q != null && q.State == 2)
            {
                q.State = 3;
                Give(p, catalog.Rewards(catalog.Get(q.QuestId)));
                newLevel = CheckLevelUp(p);
                res.QuestInfos.Add(QuestView(q));
                foreach (QuestState changed in UpdateQuests(p)) res.QuestInfos.Add(QuestView(changed));
                res.EntityUpdates.Add(PlayerUpdate(p, false));
                res.EntityUpdates.Add(BaseUpdate(p, false));
                res.EntityUpdates.Add(StorageUpdate(p, false));
            }
            ReplyAndPushProgress(c, p, res, newLevel);
        }

        private void SetName(Call c, PlayerState p)
        {
            RequestSetPlayerNameNetwork req = c.Read<RequestSetPlayerNameNetwork>();
            Code code = p.NameChosen ? Code.NAME_ALREADY_SET
                : CheckName(req.NewName, n => world.Players.Values.Any(x => x != p && string.Equals(x.Name, n, StringComparison.OrdinalIgnoreCase)), 16);
            if (code == Code.OK)
            {
                p.Name = req.NewName.Trim();
                p.NameChosen = true;
            }
            ReplyAndPushProgress(c, p, new ResponseSetPlayerNameNetwork { RequestId = req.RequestId, StatusCode = Status(code), PlayerName = p.Name }, 0);
        }

        // ---- cheats: "setproperty" op id value, "rewardpackage" op id amount, "triggerpayment"
        // amount, "fillhighscore" type, "privateprimetime" percent seconds, "attack" player name or id

        private static double Apply(string op, double current, double value)
        {
            return op == "add" ? current + value : op == "sub" ? Math.Max(0, current - value) : value;
        }

        private void Cheat(Call c, PlayerState p)
        {
            RequestCheatNetwork req = c.Read<RequestCheatNetwork>();
            List<string> a = req.Params;
            ResponseCheatNetwork res = Reply<ResponseCheatNetwork>(req.RequestId);
            Func<int, double> number = i => a.Count > i && double.TryParse(a[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double v) ? v : double.NaN;
            string name = a.Count > 0 ? a[0].ToLowerInvariant() : "";
            int newLevel = 0;
            PlayerState attacked = null;
            if (name == "setproperty" && a.Count >= 4 && !double.IsNaN(number(2)) && !double.IsNaN(number(3)))
            {
                int prop = (int)number(2);
                var type = req.EntityToken == null || req.EntityToken.Type == null ? DataEntityTypeNetwork.DataEntityTypeType.PLAYER : req.EntityToken.Type.Value;
                UnitState unit = type == DataEntityTypeNetwork.DataEntityTypeType.UNIT ? p.Units.FirstOrDefault(u => u.UnitId == req.EntityToken.ElementId) : null;
                BuildingState producer = type == DataEntityTypeNetwork.DataEntityTypeType.BUILDING ? p.Buildings.FirstOrDefault(b => b.Id == req.EntityToken.ElementId) : null;
                Dictionary<int, double> made = producer == null ? null : ProducerInventory(p, producer);
                if (unit != null)
                {
                    if (prop == UnitXp) unit.Xp = Apply(a[1], unit.Xp, number(3));
                    else if (prop == Health) unit.Health = Math.Min(UnitMaxHealth(unit), Apply(a[1], UnitHealth(unit), number(3)));
                    else unit.Consumables[prop] = Apply(a[1], Value(unit.Consumables, prop), number(3));
                    res.EntityUpdates.Add(UnitUpdate(p, unit, false));
                }
                else if (made != null && (prop == FuelProduction || prop == SteelProduction) && made.ContainsKey(prop))
                {
                    // A producer's rate an hour: what it made so far stays in it.
                    producer.Amount = made[prop == FuelProduction ? Fuel : Steel];
                    producer.LastCollectTs = Now;
                    producer.Rate = Apply(a[1], ProductionRate(producer, prop), number(3));
                    res.EntityUpdates.AddRange(ProducerUpdates(p));
                }
                else
                {
                    Dictionary<int, double> inventory = type == DataEntityTypeNetwork.DataEntityTypeType.PLAYER_BASE ? p.BaseInventory
                        : type == DataEntityTypeNetwork.DataEntityTypeType.ITEM_STORAGE ? p.Storage
                        : type == DataEntityTypeNetwork.DataEntityTypeType.PLAYER ? p.Inventory : null;
                    if (inventory == null) res.StatusCode = Status(Code.INVALID_INPUT);
                    else
                    {
                        inventory[prop] = Apply(a[1], Value(inventory, prop), number(3));
                        newLevel = CheckLevelUp(p);
                        res.EntityUpdates.Add(PlayerUpdate(p, false));
                        res.EntityUpdates.Add(BaseUpdate(p, false));
                        res.EntityUpdates.Add(StorageUpdate(p, false));
                    }
                }
            }
            else if (name == "rewardpackage" && a.Count >= 4 && !double.IsNaN(number(2)) && !double.IsNaN(number(3)))
            {
                p.Storage[(int)number(2)] = Apply(a[1], Value(p.Storage, (int)number(2)), number(3));
                res.EntityUpdates.Add(StorageUpdate(p, false));
            }
            else if (name == "triggerpayment" && !double.IsNaN(number(1)))
            {
                p.Inventory[HardCurrency] = Value(p.Inventory, HardCurrency) + number(1);
                res.EntityUpdates.Add(PlayerUpdate(p, false));
                c.Push(p.Id, Cmd.Payment, new ResponsePaymentNetwork { StatusCode = Status(Code.OK), EntityUpdates = { PlayerUpdate(p, false) } });
                PrimeDayPurchase(c, p, (int)number(1));
            }
            else if (name == "fillhighscore")
            {
                // Twenty ranked players that cannot log in (no password).
                for (int i = 0; i < 20; i++)
                {
                    PlayerState bot = CreatePlayer(null, 0, "en", "Rival");
                    bot.IsBot = true;
                    bot.Inventory[PvpPoints] = (i + 1) * 25;
                }
            }
            else if (name == "privateprimetime" && !double.IsNaN(number(1)) && !double.IsNaN(number(2)))
            {
                c.Push(p.Id, Cmd.PrimeTime, new ResponsePrimeTimeNetwork
                {
                    StatusCode = Status(Code.OK),
                    Type = new DataPrimeTimeTypeNetwork { Value = DataPrimeTimeTypeNetwork.DataPrimeTimeTypeType.PRIVATE },
                    BonusPremium = (int)number(1),
                    EndTimestamp = Now + (int)number(2)
                });
            }
            else if (name == "attack" && a.Count >= 2)
            {
                // Any other player, past matchmaking's choice.
                attacked = world.Players.Values.FirstOrDefault(x => x.Id != p.Id && (x.Id.ToString() == a[1] || string.Equals(x.Name, a[1], StringComparison.OrdinalIgnoreCase)));
                if (attacked == null) res.StatusCode = Status(Code.INVALID_INPUT);
            }
            else if (!EventCheat(c, p, name, a, number, res) && !BaseCheat(c, p, req, name, a, number, res))
                res.StatusCode = Status(Code.INVALID_INPUT);
            ReplyAndPushProgress(c, p, res, newLevel);
            // After the reply, on which the client opens its search dialog: the match follows as a search's does.
            if (attacked != null) Match(c, p, attacked);
        }

        // ---- PvP: an opponent is any other player; the battle is judged like a saga battle

        private DataPvpDefenderInfoNetwork DefenderInfo(PlayerState p, PlayerState defender)
        {
            return new DataPvpDefenderInfoNetwork
            {
                Name = defender.Name,
                PlayerLevel = defender.SyncedLevel,
                PvpAllRank = Ranked(null, 0).IndexOf(defender) + 1,
                PvpBracketRank = Ranked(null, GameCatalog.Int(BracketOf(defender.SyncedLevel), "id")).IndexOf(defender) + 1,
                AllowedUnitAmount = GameCatalog.Int(catalog.PlayerLevel(p.SyncedLevel), "allowedUnitAmount")
            };
        }

        private void FindOpponent(Call c, PlayerState p)
        {
            PlayerState opponent = PickOpponent(p);
            c.Reply(Reply<ResponseFindPvpOpponentNetwork>(c.RequestId, opponent == null ? Code.INVALID_INPUT : Code.OK));
            if (opponent != null) Match(c, p, opponent);
        }

        /// <summary>The nearest in PvP points among the players outside the attacker's alliance; a new search (restart)
        /// passes over the opponent found before while there is another.</summary>
        private PlayerState PickOpponent(PlayerState p)
        {
            return world.Players.Values.Where(x => x.Id != p.Id && x.AllianceId != p.AllianceId || x.Id != p.Id && p.AllianceId == 0)
                .OrderBy(x => x.Id == p.PvpOpponentId).ThenBy(x => Math.Abs(Value(x.Inventory, PvpPoints) - Value(p.Inventory, PvpPoints))).ThenBy(x => x.Id).FirstOrDefault();
        }

        /// <summary>Assigns the opponent and a battle id, and tells the attacker (PvpBattleInfo).</summary>
        private void Match(Call c, PlayerState p, PlayerState opponent)
        {
            p.PvpOpponentId = opponent.Id;
            p.PvpBattleId = world.NextBattleId++;
            c.Push(p.Id, Cmd.PvpBattleInfo, new ResponsePvpBattleInfoNetwork { StatusCode = Status(Code.OK), PvpBattleId = p.PvpBattleId, DefenderInfo = DefenderInfo(p, opponent) });
        }

        /// <summary>The opponent found before, if any; else the search starts (answered with no defender, the match
        /// follows as PvpBattleInfo).</summary>
        private void OldOpponent(Call c, PlayerState p)
        {
            PlayerState opponent, found = null;
            world.Players.TryGetValue(p.PvpOpponentId, out opponent);
            if (opponent == null) found = PickOpponent(p);
            ResponseGetOldPvpOpponentNetwork res = Reply<ResponseGetOldPvpOpponentNetwork>(c.RequestId, opponent == null && found == null ? Code.INVALID_INPUT : Code.OK);
            if (opponent != null)
            {
                res.PvpBattleId = p.PvpBattleId;
                res.DefenderInfo = DefenderInfo(p, opponent);
            }
            c.Reply(res);
            if (found != null) Match(c, p, found);
        }

        private void StartPvp(Call c, PlayerState p)
        {
            RequestStartPvpBattleNetwork req = c.Read<RequestStartPvpBattleNetwork>();
            PlayerState defender;
            bool known = req.PvpBattleId == p.PvpBattleId && world.Players.TryGetValue(p.PvpOpponentId, out defender);
            ResponseStartPvpBattleNetwork res = Reply<ResponseStartPvpBattleNetwork>(req.RequestId, known ? Code.OK : Code.INVALID_INPUT);
            if (known)
            {
                defender = world.Players[p.PvpOpponentId];
                res.PvpBattleId = p.PvpBattleId;
                res.Defense = new DataPvpDefenseMappingNetwork { DefenseMapXmlId = defender.DefenseMapId };
                foreach (DefenseSlotState s in DefenseLayout(defender))
                {
                    BuildingState b = defender.DefenseBuildings.FirstOrDefault(x => x.Id == s.BuildingId) ?? defender.Buildings.FirstOrDefault(x => x.Id == s.BuildingId);
                    res.Defense.SlotMappings.Add(new DataPvpSlotMappingEntryNetwork { SlotId = s.SlotId, BuildingLevelXmlId = b == null ? 0 : b.LevelId, Rotation = s.Rotation });
                }
            }
            c.Reply(res);
        }

        /// <summary>The defender's saved layout or, if it never saved one, its defenses as the defense editor's auto layout
        /// places them (slot by slot in priority order, a defense of the building the slot prefers); and the gate, a base
        /// building, in the slot that prefers it.</summary>
        private List<DefenseSlotState> DefenseLayout(PlayerState p)
        {
            List<DefenseSlotState> layout = new List<DefenseSlotState>(p.DefenseSlots);
            foreach (XElement slot in catalog.DefenseSlots(p.DefenseMapId).OrderBy(x => GameCatalog.Int(x, "priority")))
            {
                int slotId = GameCatalog.Int(slot, "mapObjectId"), preferred = GameCatalog.Int(slot, "autoDefenseXmlId");
                bool gate = GameCatalog.Str(catalog.Get(preferred), "defenseType") == "gate";
                BuildingState b = (gate ? p.Buildings : p.DefenseSlots.Count == 0 ? p.DefenseBuildings : new List<BuildingState>())
                    .FirstOrDefault(x => GameCatalog.Int(catalog.Get(x.LevelId), "buildingId") == preferred && layout.All(s => s.BuildingId != x.Id));
                if (b != null && layout.All(s => s.SlotId != slotId))
                    layout.Add(new DefenseSlotState { SlotId = slotId, BuildingId = b.Id, Rotation = GameCatalog.Int(slot, "rot") });
            }
            return layout;
        }

        /// <summary>Won: 10 PvP points for the attacker, 5 off the defender; both get a battle report.</summary>
        private void ExecutePvp(Call c, PlayerState p)
        {
            RequestExecutePvpBattleNetwork req = c.Read<RequestExecutePvpBattleNetwork>();
            PlayerState defender;
            world.Players.TryGetValue(p.PvpOpponentId, out defender);
            ResponseExecutePvpBattleNetwork res = Reply<ResponseExecutePvpBattleNetwork>(req.RequestId, defender == null ? Code.INVALID_INPUT : Code.OK);
            if (defender == null)
            {
                c.Reply(res);
                return;
            }
            bool retreat = req.ActionLog.Any(x => x.ActionType != null && x.ActionType.Value == DataBattleActionTypeNetwork.DataBattleActionTypeType.PlayerRetreats);
            bool attacked = Attacks(req.ActionLog).Any();
            var outcome = retreat ? DataBattleStatusCodeNetwork.DataBattleStatusCodeType.PLAYER_RETREATED
                : attacked ? DataBattleStatusCodeNetwork.DataBattleStatusCodeType.WON_BATTLE : DataBattleStatusCodeNetwork.DataBattleStatusCodeType.LOST_BATTLE;
            res.BattleId = p.PvpBattleId;
            res.BattleStatusCode = new DataBattleStatusCodeNetwork { Value = outcome };
            MailState report = new MailState { Type = (int)DataMessageTypeNetwork.DataMessageTypeType.BATTLELOG_PVP, FromPlayerId = p.Id, FromPlayerName = p.Name, Timestamp = Now, BattleId = p.PvpBattleId, AttackerName = p.Name, DefenderName = defender.Name };
            if (outcome == DataBattleStatusCodeNetwork.DataBattleStatusCodeType.WON_BATTLE)
            {
                p.Inventory[PvpPoints] = Value(p.Inventory, PvpPoints) + 10;
                defender.Inventory[PvpPoints] = Math.Max(0, Value(defender.Inventory, PvpPoints) - 5);
                p.PvpChestStars++;
                res.RewardedItems.Add(new DataCfgRewardNetwork { XmlId = PvpPoints, Amount = 10 });
                report.Rewards[PvpPoints] = 10;
                List<KeyValuePair<int, double>> loot = DestructionRewards(p, defender, req.ActionLog);
                Give(p, loot);
                foreach (var r in loot)
                {
                    res.RewardedItems.Add(new DataCfgRewardNetwork { XmlId = r.Key, Amount = (int)r.Value });
                    report.Rewards[r.Key] = (int)r.Value;
                }
            }
            res.EntityUpdates.Add(PlayerUpdate(p, false));
            foreach (PlayerState owner in new[] { p, defender })
            {
                MailState copy = JsonConvert.DeserializeObject<MailState>(JsonConvert.SerializeObject(report));
                copy.Id = world.NextMessageId++;
                // The client reads a PvP report's subject as "isAttacker#wasAttackSuccessful".
                copy.Subject = (owner == p ? "true" : "false") + "#" + (outcome == DataBattleStatusCodeNetwork.DataBattleStatusCodeType.WON_BATTLE ? "true" : "false");
                owner.Mail.Add(copy);
                c.Push(owner.Id, Cmd.MailboxUpdate, new ResponseMailboxUpdateNetwork { StatusCode = Status(Code.OK), MessageHeader = MailHeader(copy) });
            }
            p.PvpOpponentId = 0;
            c.Reply(res);
        }

        /// <summary>The destruction rewards of the defender's defenses that the log's attacks brought down: each attack
        /// deals the attacking unit's damage to the target (a defense is named by its layout slot).</summary>
        private List<KeyValuePair<int, double>> DestructionRewards(PlayerState p, PlayerState defender, List<DataBattleUserActionNetwork> log)
        {
            Dictionary<int, double> damage = new Dictionary<int, double>();
            foreach (DataBattleUserActionNetwork a in Attacks(log))
            {
                UnitState unit = p.Units.FirstOrDefault(u => u.UnitId == a.UnitId);
                if (unit != null) damage[a.TargetId] = Value(damage, a.TargetId) + Calc(LevelBuffs(GameCatalog.Int(UnitLevel(unit), "id"), false), DamagePower);
            }
            List<KeyValuePair<int, double>> rewards = new List<KeyValuePair<int, double>>();
            foreach (DefenseSlotState s in DefenseLayout(defender))
            {
                BuildingState b = defender.DefenseBuildings.FirstOrDefault(x => x.Id == s.BuildingId) ?? defender.Buildings.FirstOrDefault(x => x.Id == s.BuildingId);
                if (b != null && Value(damage, s.SlotId) >= Calc(LevelBuffs(b.LevelId, false), MaxHealth))
                    rewards.AddRange(catalog.Rewards(catalog.Get(b.LevelId), "destruction"));
            }
            return rewards.GroupBy(r => r.Key).Select(g => new KeyValuePair<int, double>(g.Key, g.Sum(r => r.Value))).ToList();
        }

        private void SaveReplay(Call c, PlayerState p)
        {
            RequestSavePvpBattleReplayNetwork req = c.Read<RequestSavePvpBattleReplayNetwork>();
            bool own = p.Mail.Any(m => m.BattleId == req.PvpBattleId && m.Type == (int)DataMessageTypeNetwork.DataMessageTypeType.BATTLELOG_PVP);
            if (own && req.ReplayData != null) world.Replays[req.PvpBattleId] = req.ReplayData;
            c.Reply(Reply<ResponseSavePvpBattleReplayNetwork>(req.RequestId, own && req.ReplayData != null ? Code.OK : Code.INVALID_INPUT));
        }

        private void GetReplay(Call c, PlayerState p)
        {
            RequestGetBattleReplayNetwork req = c.Read<RequestGetBattleReplayNetwork>();
            byte[] data;
            bool found = world.Replays.TryGetValue(req.PvpBattleId, out data);
            ResponseGetBattleReplayNetwork res = Reply<ResponseGetBattleReplayNetwork>(req.RequestId, found ? Code.OK : Code.INVALID_INPUT);
            res.ReplayData = data;
            c.Reply(res);
        }

        private XElement Chest { get { return catalog.All("pvpretentionchest").FirstOrDefault(); } }

        private void ChestInfo(Call c, PlayerState p)
        {
            ResponsePvpRetentionChestInfoNetwork res = Reply<ResponsePvpRetentionChestInfoNetwork>(c.RequestId);
            PlayerEventsState window = ChestWindow(p);
            res.PvpRetentionChest = new DataIPvpRetentionChestViewNetwork { Counter = p.PvpChestStars, FinishTimestamp = window.ChestEndTs, WasReceived = window.ChestReceived };
            c.Reply(res);
        }

        private void ChestCollect(Call c, PlayerState p)
        {
            XElement chest = Chest;
            PlayerEventsState window = ChestWindow(p);
            bool ready = chest != null && !window.ChestReceived && p.PvpChestStars >= GameCatalog.Int(chest, "amountPvpStars");
            ResponsePvpRetentionChestCollectNetwork res = Reply<ResponsePvpRetentionChestCollectNetwork>(c.RequestId, ready ? Code.OK : Code.PVP_RETENTION_CHEST_NOT_COLLECTABLE);
            if (ready)
            {
                p.PvpChestStars = 0;
                window.ChestReceived = true;
                Give(p, catalog.Rewards(chest));
                res.EntityUpdates.Add(PlayerUpdate(p, false));
                res.EntityUpdates.Add(BaseUpdate(p, false));
                res.EntityUpdates.Add(StorageUpdate(p, false));
            }
            c.Reply(res);
        }

        // ---- payment (commands of Core.Payment.NetworkSettings; answers share the request's number)

        private const int PaymentPackageList = 1012, VerifyReceipt = 1013, OpenTransactions = 1014, FinishTransaction = 1015;

        /// <summary>
        /// A receipt the server will accept once, for a test purchase hook
        /// (Core.Payment.DeviceStore.TestPurchaseHook = pkg => server.IssueTestReceipt(pkg.ProductIdentifier)).
        /// Any other receipt is refused.
        /// </summary>
        public string IssueTestReceipt(string productId)
        {
            lock (sync)
            {
                string receipt = "test-receipt|" + productId + "|" + Guid.NewGuid().ToString("N");
                world.TestReceipts[receipt] = false;
                return receipt;
            }
        }

        private bool DispatchPayment(Call c, PlayerState p)
        {
            switch (c.Command)
            {
                case PaymentPackageList:
                    PaymentPackageListRequestMsg list = (PaymentPackageListRequestMsg)new PaymentPackageListRequestMsg().ToObject(c.Body);
                    string prefix = string.IsNullOrEmpty(list.PackageName) ? "" : list.PackageName + ".";
                    var packages = settings.Packages.Select(x => new Dictionary<string, object>
                    {
                        { "packageName", prefix + x.Id },
                        { "currency2", x.HardCurrency },
                        { "bonusInPercent", x.BonusInPercent },
                        { "additional", new Dictionary<string, object> { { "price", x.Price }, { "currency", x.Currency } } },
                        { "custom", new object[0] }
                    });
                    c.Reply(new PaymentPackageListResponseMsg
                    {
                        ErrorCode = string.IsNullOrEmpty(list.Store) ? 1 : 0,
                        PackageListJson = string.IsNullOrEmpty(list.Store) ? "[]" : JsonConvert.SerializeObject(packages)
                    });
                    return true;
                case VerifyReceipt:
                    VerifyPaymentReceiptRequestMsg verify = (VerifyPaymentReceiptRequestMsg)new VerifyPaymentReceiptRequestMsg().ToObject(c.Body);
                    int credited;
                    c.Reply(Verify(p, verify.Receipt, out credited));
                    if (credited > 0) c.Push(p.Id, Cmd.Payment, new ResponsePaymentNetwork { StatusCode = Status(Code.OK), EntityUpdates = { PlayerUpdate(p, false) } });
                    PrimeDayPurchase(c, p, credited);
                    return true;
                case OpenTransactions:
                    // Verified purchases are credited at once, so none stays open on the server.
                    c.Reply(new OpenTransactionListResponseMsg());
                    return true;
                case FinishTransaction:
                    c.ReplyRaw(new byte[0]);
                    return true;
            }
            return false;
        }

        private VerifyPaymentReceiptResponseMsg Verify(PlayerState p, string receipt, out int credited)
        {
            credited = 0;
            bool spent;
            if (receipt == null || !world.TestReceipts.TryGetValue(receipt, out spent))
                return new VerifyPaymentReceiptResponseMsg { ResponseCode = 1, PHPResponse = "{\"status\":\"invalid receipt\"}" };
            if (spent)
                return new VerifyPaymentReceiptResponseMsg { ResponseCode = 2, PHPResponse = "{\"status\":\"receipt already used\"}" };
            string productId = receipt.Split('|')[1];
            PaymentPackage package = settings.Packages.FirstOrDefault(x => productId == x.Id || productId.EndsWith("." + x.Id));
            if (package == null)
                return new VerifyPaymentReceiptResponseMsg { ResponseCode = 3, PHPResponse = "{\"status\":\"unknown product\"}" };
            world.TestReceipts[receipt] = true;
            p.Inventory[HardCurrency] = Value(p.Inventory, HardCurrency) + package.HardCurrency;
            credited = package.HardCurrency;
            return new VerifyPaymentReceiptResponseMsg { ResponseCode = 0, PHPResponse = "{\"status\":\"ok\",\"hardCurrency\":" + package.HardCurrency + "}" };
        }
    }
}
