/*
 * Builds the own-player highscore request for the injected ranking type. On a successful reply it
 * merges the server's ranks with a locally held score and bracket into a PlayerInfoVO on the
 * confirm VO. The request carries only the mapped highscore type. For PvP points the score comes
 * from the own player entity and the bracket from IRankingsService; for the point-event types both
 * come from the running point event. Ranks are kept only when both the local score and the server
 * rank are positive.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Highscore;
using Gen.Com.Elroria.Rts.Commands.Requests.Highscore;
using Gen.Com.Elroria.Rts.Highscores;
using com.elroria.actionRTS.contexts.common.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.models.api;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.services;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using com.elroria.actionRTS.entities;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using strange.framework.api;

namespace com.elroria.actionRTS.contexts.main.rankings.controller.commands.network
{
    public class GetOwnPlayerRankingInfoServerCommand : ConfirmActionSyncServerCommand
        <RequestHighscoreOwnPlayerInfoNetwork, ResponseHighscoreOwnPlayerInfoNetwork, GetOwnPlayerRankingInfoConfirmSignal, GetOwnPlayerRankingInfoConfirmVO>
    {
        /// <summary>
        /// Decides both which highscore is requested and where the local score and bracket are read
        /// from.
        /// </summary>
        [Inject]
        public RankingType RankingType { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IRankingsService RankingsService { get; set; }

        [Inject]
        public IPointEventService PointEventService { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.HighscoreOwnPlayerInfo;
        }


        protected override RequestHighscoreOwnPlayerInfoNetwork ServerRequestParams()
        {
            var highscoreType = RankingUtility.RankingTypeToHighscoreType(RankingType);
            var highscoreTypeNetwork = new DataHighscoresNetwork() { Value = highscoreType };
            return new RequestHighscoreOwnPlayerInfoNetwork() { HighscoreType = highscoreTypeNetwork };
        }

        protected override void OnSuccessfulResponse(ResponseHighscoreOwnPlayerInfoNetwork responseMessage, GetOwnPlayerRankingInfoConfirmVO confirmVo)
        {
            // These defaults remain when no local source is found: score 0 and a null bracket,
            // which later forces both ranks to 0.
            var score = 0L;
            var scorePropertyId = RankingUtility.GetScorePropertyId(RankingType);
            RankingBracketVO bracket = null;

            if (RankingType == RankingType.PvpPoints)
            {
                // For PvP points the score is the own player's value at the property id
                // RankingUtility gives. With no own player, both score and bracket keep their
                // defaults.
                var ownPlayer = GameEntityService.GetOwnPlayer();
                score = ownPlayer != null ? ownPlayer.GetLongValue(scorePropertyId) : 0;

                if (ownPlayer != null)
                {
                    // Only a Step bracket whose inclusive level range covers the current level is
                    // found; otherwise bracket stays null.
                    bracket = RankingsService.GetBracketForLevel(ownPlayer.GetCurrentLevel());
                }
            }
            else
            {
                IPointEventModel pointEvent = null;
                // Each point-event ranking reads the event registered under its fixed type id. A
                // null result, meaning no such event is running, leaves the defaults in place.
                switch (RankingType)
                {
                    case RankingType.DailyMightPoints:
                        pointEvent = PointEventService.GetPointEventByType(130000001);
                        break;
                    case RankingType.WeeklyMightPoints:
                        pointEvent = PointEventService.GetPointEventByType(130000002);
                        break;
                    case RankingType.AlliancePointEvent:
                        pointEvent = PointEventService.GetPointEventByType(130000003);
                        break;
                }

                if (pointEvent != null)
                {
                    score = pointEvent.PlayerPoints;
                    bracket = PointEventService.GetBracket(pointEvent.PlayerBracketId);
                }
            }

            // Example: score 1200, BracketRank 5 and GlobalRank 0 give RankBracket 5 and RankAll
            // 0. A score of 0 zeroes both ranks whatever the server sent. NextPointsDecay is
            // filled only for PvP points.
            confirmVo.PlayerInfo = new PlayerInfoVO()
            {
                RankBracket = score > 0 && responseMessage.BracketRank > 0 ? responseMessage.BracketRank : 0,
                RankAll = score > 0 && responseMessage.GlobalRank > 0 ? responseMessage.GlobalRank : 0,
                Bracket = bracket,
                Score = score,
                ScorePropertyId = scorePropertyId,
                NextPointsDecay = RankingType == RankingType.PvpPoints ? RankingsService.PvpPointsDecay : 0,
            };
        }
    }
}
