// Stand-in for the game server's session handling: zone selection, version check,
// registration, login, and the first-sync information requests.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Defense;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Quest;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Unit;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Commands.Response.Time;
using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Player;
using Gen.Com.Elroria.Rts.Entities.Sagamap;
using Gen.Com.Elroria.Rts.Mailbox;
using Cmd = Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType;
using Code = Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType;

namespace Stubs.GameServer
{
    public partial class GameServer
    {
        private void Dispatch(Call c)
        {
            switch ((Cmd)c.Command)
            {
                case Cmd.ZoneSelection: ZoneSelection(c); return;
                case Cmd.PingPong: c.ReplyRaw(new byte[0]); return;
                case Cmd.VersionCheck: VersionCheck(c); return;
                case Cmd.Registration: Register(c); return;
                case Cmd.Login: Login(c); return;
                case Cmd.ServerTime: c.Reply(new ResponseServerTimeNetwork { RequestId = c.RequestId, StatusCode = Status(Code.OK), ServerTime = Now }); return;
            }
            PlayerState p = c.Player;
            if (p == null)
            {
                c.Reply(EmptyReply(c.Command, c.RequestId, Code.INVALID_PLAYER_LOGIN));
                return;
            }
            if (DispatchPayment(c, p) || DispatchBase(c, p) || DispatchSocial(c, p)) return;
            switch ((Cmd)c.Command)
            {
                case Cmd.PlayerInfo:
                    c.Reply(new ResponsePlayerInfoNetwork
                    {
                        RequestId = c.RequestId,
                        StatusCode = Status(Code.OK),
                        PlayerEntity = new DataIPlayerEntityViewNetwork { Name = p.Name },
                        PlayerInventoryAndBuffs = PlayerUpdate(p, true)
                    });
                    return;
                case Cmd.PlayerBaseInfo:
                    PlayerBaseInfo(c, p);
                    return;
                case Cmd.UnitsInfo:
                    ResponseUnitsInfoNetwork units = Reply<ResponseUnitsInfoNetwork>(c.RequestId);
                    foreach (UnitState u in p.Units)
                    {
                        units.UnitEntities.Add(UnitView(p, u));
                        units.UnitInventoriesAndBuffs.Add(UnitUpdate(p, u, true));
                    }
                    c.Reply(units);
                    return;
                case Cmd.ItemStorageInfo:
                    ResponseItemStorageInfoNetwork storage = Reply<ResponseItemStorageInfoNetwork>(c.RequestId);
                    storage.ItemStorage = new DataIItemStorageViewNetwork();
                    storage.EntityUpdates.Add(StorageUpdate(p, true));
                    c.Reply(storage);
                    return;
                case Cmd.FirstSyncDefenseBaseInfo:
                    c.Reply(new ResponseFirstSyncDefenseBaseInfoNetwork { RequestId = c.RequestId, StatusCode = Status(Code.OK), DefenseBase = DefenseBaseView(p) });
                    return;
                case Cmd.DefenseBaseInfo:
                    c.Reply(new ResponseDefenseBaseInfoNetwork { RequestId = c.RequestId, StatusCode = Status(Code.OK), DefenseBase = DefenseBaseView(p) });
                    return;
                case Cmd.SagaMapInfo:
                    c.Reply(SagaMapInfo(p, c.RequestId));
                    return;
                case Cmd.QuestsInfo:
                    UpdateQuests(p);
                    ResponseQuestsInfoNetwork quests = Reply<ResponseQuestsInfoNetwork>(c.RequestId);
                    foreach (QuestState q in p.Quests) quests.QuestInfos.Add(QuestView(q));
                    c.Reply(quests);
                    return;
                case Cmd.MailboxInfo:
                    ResponseMailboxInfoNetwork mailbox = Reply<ResponseMailboxInfoNetwork>(c.RequestId);
                    foreach (MailState m in p.Mail) mailbox.MessageHeaders.Add(MailHeader(m));
                    c.Reply(mailbox);
                    return;
                case Cmd.SyncFinished:
                    c.Reply(Reply<ResponseSyncFinishedNetwork>(c.RequestId));
                    PushRunningEvents(c, p);
                    return;
            }
            c.Reply(EmptyReply(c.Command, c.RequestId, Code.INVALID_INPUT));
        }

        /// <summary>The body is the zone name in ASCII; the answer repeats it.</summary>
        private void ZoneSelection(Call c)
        {
            c.Session.Zone = Encoding.ASCII.GetString(c.Body);
            c.ReplyRaw(Encoding.ASCII.GetBytes(c.Session.Zone));
        }

        private void VersionCheck(Call c)
        {
            RequestVersionCheckNetwork req = c.Read<RequestVersionCheckNetwork>();
            Code code = Code.OK;
            long client, server, min = settings.MinClientVersion;
            long.TryParse(settings.ServerVersion, NumberStyles.Integer, CultureInfo.InvariantCulture, out server);
            if (!long.TryParse(req.ClientVersion, NumberStyles.Integer, CultureInfo.InvariantCulture, out client) || client < min)
                code = Code.CLIENT_VERSION_TOO_OLD;
            else if (server > 0 && client > server)
                code = Code.CLIENT_VERSION_TOO_NEW;
            else if (catalog.Version != null && req.ItemsXmlVersion != catalog.Version)
            {
                Version theirs, ours;
                if (Version.TryParse(req.ItemsXmlVersion ?? "", out theirs) && Version.TryParse(catalog.Version, out ours))
                    code = theirs < ours ? Code.XML_VERSION_TOO_OLD : Code.XML_VERSION_TOO_NEW;
                else
                    code = Code.XML_VERSION_TOO_OLD;
            }
            // A refused client is disconnected after the answer, as the client expects.
            c.CloseAfterReply = code != Code.OK;
            c.Reply(new ResponseVersionCheckNetwork
            {
                RequestId = c.RequestId,
                StatusCode = Status(code),
                ServerVersion = settings.ServerVersion,
                ItemXmlVersionServer = catalog.Version ?? "",
                StoreUpdateUrl = settings.StoreUpdateUrl
            });
        }

        private void Register(Call c)
        {
            RequestRegistrationNetwork req = c.Read<RequestRegistrationNetwork>();
            if (string.IsNullOrEmpty(req.Password) || req.Password.Length < 6)
            {
                c.Reply(new ResponseRegistrationNetwork { RequestId = req.RequestId, StatusCode = Status(Code.INVALID_PASSWORD) });
                return;
            }
            PlayerState p = CreatePlayer(req.Password, req.AccountId, req.Language, req.NamePrefix);
            c.Reply(new ResponseRegistrationNetwork { RequestId = req.RequestId, StatusCode = Status(Code.OK), PlayerId = p.Id });
        }

        /// <summary>
        /// Checks id and password. A player logging in again elsewhere gets LoginError on the
        /// older connection, which is then closed.
        /// </summary>
        private void Login(Call c)
        {
            RequestLoginNetwork req = c.Read<RequestLoginNetwork>();
            PlayerState p;
            if (!world.Players.TryGetValue(req.PlayerId, out p))
            {
                c.Reply(new ResponseLoginNetwork { RequestId = req.RequestId, StatusCode = Status(Code.INVALID_PLAYER_LOGIN) });
                return;
            }
            if (p.Password == null || req.Password != p.Password)
            {
                c.Reply(new ResponseLoginNetwork { RequestId = req.RequestId, StatusCode = Status(Code.INVALID_PASSWORD) });
                return;
            }
            foreach (Session other in SessionsOf(p.Id).Where(s => s != c.Session).ToList())
            {
                other.PlayerId = 0;
                c.PushTo(other, (int)Cmd.LoginError, new ResponseLoginErrorNetwork { StatusCode = Status(Code.INVALID_PLAYER_LOGIN) }.ToBytes(), true);
            }
            c.Session.PlayerId = p.Id;
            acceptedLogins.Add(p.Id);
            c.Reply(new ResponseLoginNetwork { RequestId = req.RequestId, StatusCode = Status(Code.OK) });
        }

        private void PlayerBaseInfo(Call c, PlayerState p)
        {
            ResponsePlayerBaseInfoNetwork res = Reply<ResponsePlayerBaseInfoNetwork>(c.RequestId);
            res.PlayerBaseEntity = new DataIPlayerBaseEntityViewNetwork();
            res.PlayerBaseEntity.UnlockedSlotIds.AddRange(p.UnlockedSlots);
            res.PlayerBaseEntity.SupportToolLevelIds.AddRange(p.SupportToolLevels);
            res.PlayerBaseInventoryAndBuffs = BaseUpdate(p, true);
            foreach (BuildingState b in p.Buildings)
            {
                res.Buildings.Add(BuildingView(p, b));
                res.BuildingInventoriesAndBuffs.Add(BuildingUpdate(p, b));
            }
            c.Reply(res);
        }

        private ResponseSagaMapInfoNetwork SagaMapInfo(PlayerState p, int requestId)
        {
            ResponseSagaMapInfoNetwork saga = Reply<ResponseSagaMapInfoNetwork>(requestId);
            saga.SagaMap = new DataSagaMapNetwork();
            foreach (var node in p.SagaStars.OrderBy(n => n.Key))
                saga.SagaMap.Nodes.Add(new DataSagaMapNodeNetwork { SagaMapLevelId = node.Key, EarnedStarsNormal = node.Value[0], EarnedStarsHard = node.Value[1] });
            return saga;
        }

        private static DataIMessageHeaderViewNetwork MailHeader(MailState m)
        {
            return new DataIMessageHeaderViewNetwork
            {
                MessageId = m.Id,
                MessageType = new DataMessageTypeNetwork { Value = (DataMessageTypeNetwork.DataMessageTypeType)m.Type },
                FromPlayerId = m.FromPlayerId,
                FromPlayerName = m.FromPlayerName,
                Subject = m.Subject,
                Timestamp = m.Timestamp,
                IsRead = m.IsRead
            };
        }
    }
}
