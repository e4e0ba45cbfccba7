/*
 * Fetches one page of a highscore list for the injected GetRankingInfoVO and converts the reply
 * into RankingEntryVO items on the confirm VO. The outgoing request is built from the params: the
 * highscore type mapped through RankingUtility, the level bracket id, and the rank to start from.
 * On success the entries, the total list size and the reply's bracket id are stored. The ranking
 * type is copied from the params, because the reply carries no ranking type of its own.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Highscore;
using Gen.Com.Elroria.Rts.Commands.Requests.Highscore;
using Gen.Com.Elroria.Rts.Highscores;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.view.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using System.Collections.Generic;
using strange.framework.api;

namespace com.elroria.actionRTS.contexts.main.rankings.controller.commands.network
{
    public class GetRankingInfoServerCommand : ConfirmActionSyncServerCommand
        <RequestHighscoreInfoNetwork, ResponseHighscoreInfoNetwork, GetRankingInfoConfirmSignal, GetRankingInfoConfirmVO>
    {
        /// <summary>
        /// Must carry the ranking type, bracket id and start rank; all three go into the request.
        /// </summary>
        [Inject]
        public GetRankingInfoVO Params { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.HighscoreInfo;
        }

        protected override RequestHighscoreInfoNetwork ServerRequestParams()
        {
            var highscoreType = RankingUtility.RankingTypeToHighscoreType(Params.RankingType);
            var highscoreTypeNetwork = new DataHighscoresNetwork() { Value = highscoreType };

            var requestHighscoreInfoNetwork = new RequestHighscoreInfoNetwork()
            {
                HighscoreType = highscoreTypeNetwork,
                LevelBracketId = Params.LevelBracketId,
                Rank = Params.StartRank
            };

            return requestHighscoreInfoNetwork;
        }

        protected override void OnSuccessfulResponse(ResponseHighscoreInfoNetwork responseMessage, GetRankingInfoConfirmVO confirmVo)
        {
            confirmVo.Entries = GetRankingEntries(responseMessage.Entries);
            confirmVo.RankingSize = responseMessage.HighscoreSize;
            // The reply's bracket id wins over the requested one, so listeners see what the server
            // returned.
            confirmVo.LevelBracketId = responseMessage.LevelBracketId;
            confirmVo.RankingType = Params.RankingType;
        }

        private List<RankingEntryVO> GetRankingEntries(List<DataPlayerHighscoreEntryInfoNetwork> serverEntries)
        {
            // One RankingEntryVO is made per server entry, in the same order. Id is stored as
            // PlayerId, and no entries means an empty list.
            var rankingEntries = new List<RankingEntryVO>();
            for (var i = 0; i < serverEntries.Count; i++)
            {
                var serverEntry = serverEntries[i];
                var entry = new RankingEntryVO()
                {
                    Name = serverEntry.Name,
                    Level = serverEntry.Level,
                    PlayerId = serverEntry.Id,
                    Rank = serverEntry.Rank,
                    Score = serverEntry.Score
                };

                rankingEntries.Add(entry);
            }

            return rankingEntries;
        }
    }
}
