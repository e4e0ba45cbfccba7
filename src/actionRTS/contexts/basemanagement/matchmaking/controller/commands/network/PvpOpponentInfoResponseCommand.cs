/*
 * Handles a server response carrying PvP battle info. Each battle reward parameter becomes a
 * default-type reward, and the defender's profile is built with a ranking bracket computed from
 * the defender's level. The combined opponent info is then dispatched. Afterwards the
 * resources-changed proxy signal fires with no payload.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.common.view.mediators.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.rankings.services;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using com.elroria.actionRTS.contexts.main.view.signals;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.network
{
    public class PvpOpponentInfoResponseCommand : AsyncServerCommand<ResponsePvpBattleInfoNetwork>
    {
        [Inject]
        public PvpOpponentInfoReceivedSignal PvpOpponentInfoReceivedSignal { get; set; }

        [Inject]
        public IRankingsService RankingsService { get; set; }

        [Inject]
        public IRewardService RewardService { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        /// <summary>
        /// DefenderInfo is dereferenced directly, so this handler requires a response that includes
        /// a defender.
        /// </summary>
        protected override void HandleSuccessfulResponse(ResponsePvpBattleInfoNetwork message)
        {
            var rewards = new System.Collections.Generic.List<RewardVO>();
            // Rewards keep the server's order, and an empty parameter list gives an empty reward
            // list.
            for (int i = 0; i < message.BattleRewardParameters.Count; i++)
            {
                var info = message.BattleRewardParameters[i];
                var reward = RewardService.CreateReward(info.XmlId, info.Value, RewardType.Default);
                rewards.Add(reward);
            }

            // The bracket comes from the rankings service using the defender's level, not from a
            // field of the response.
            var bracket = RankingsService.GetBracketForLevel(message.DefenderInfo.PlayerLevel);
            var enemyInfo = new PlayerInfoVO
            {
                Name = message.DefenderInfo.Name,
                Level = message.DefenderInfo.PlayerLevel,
                RankAll = message.DefenderInfo.PvpAllRank,
                RankBracket = message.DefenderInfo.PvpBracketRank,
                Bracket = bracket,
                AllowedUnitAmount = message.DefenderInfo.AllowedUnitAmount
            };
            var opponentInfo = new PvpOpponentInfoReceivedVO
            {
                BattleId = message.PvpBattleId,
                Rewards = rewards,
                EnemyInfo = enemyInfo
            };
            // StrangeIoC signals call their listeners synchronously, so opponent-info listeners
            // run before the resources-changed signal is fired.
            PvpOpponentInfoReceivedSignal.Dispatch(opponentInfo);
            ResourcesChangedProxySignal.Dispatch();
        }
    }
}
