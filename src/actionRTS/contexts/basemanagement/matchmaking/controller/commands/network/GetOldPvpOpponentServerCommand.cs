/*
 * Requests a previously assigned PvP opponent from the server through the shared confirm-action
 * base command. On success the estimated waiting time is scaled down by 1000 into the confirm
 * payload. If the response names a defender, its battle rewards, profile and ranking bracket are
 * assembled into an opponent-info object, built the same way PvpOpponentInfoResponseCommand builds
 * it. A response without a defender leaves PvpOpponentInfo untouched.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.common.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.rankings.services;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.network
{
    public class GetOldPvpOpponentServerCommand : ConfirmActionSyncServerCommand<RequestGetOldPvpOpponentNetwork, ResponseGetOldPvpOpponentNetwork, GetOldPvpOpponentConfirmSignal, GetOldPvpOpponentConfirmVO>
    {
        [Inject]
        public IRankingsService RankingsService { get; set; }

        [Inject]
        public IRewardService RewardService { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.GetOldPvpOpponent;
        }

        protected override RequestGetOldPvpOpponentNetwork ServerRequestParams()
        {
            RequestGetOldPvpOpponentNetwork requestGetOldPvpOpponentNetwork = new RequestGetOldPvpOpponentNetwork();

            return requestGetOldPvpOpponentNetwork;
        }

        protected override void OnSuccessfulResponse(ResponseGetOldPvpOpponentNetwork message, GetOldPvpOpponentConfirmVO confirmVo)
        {
            confirmVo.EstimatedWaitingDuration = message.EstimatedWaitingTime / 1000f;
            // Rewards and rank data are only built when a defender is present, so otherwise only
            // the waiting time is filled in.
            if (message.DefenderInfo != null)
            {
                var rewards = new System.Collections.Generic.List<RewardVO>();
                for (int i = 0; i < message.BattleRewardParameters.Count; i++)
                {
                    var info = message.BattleRewardParameters[i];
                    // Each reward parameter becomes a reward of the default reward type, kept in
                    // the order the server sent them.
                    var reward = RewardService.CreateReward(info.XmlId, info.Value, RewardType.Default);
                    rewards.Add(reward);
                }

                // The bracket is derived locally from the defender's level through the rankings
                // service rather than read from the response.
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
                // BattleId, rewards and the enemy profile travel together so that a later battle
                // start can refer to this battle.
                var opponentInfo = new PvpOpponentInfoReceivedVO
                {
                    BattleId = message.PvpBattleId,
                    Rewards = rewards,
                    EnemyInfo = enemyInfo
                };
                confirmVo.PvpOpponentInfo = opponentInfo;
            }
        }
    }
}
