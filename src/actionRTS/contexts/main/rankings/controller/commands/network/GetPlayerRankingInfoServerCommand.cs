/*
 * Requests one page of a highscore list described by the injected GetPlayerRankingInfoVO and turns
 * the reply into PlayerRankingEntryVO items on the confirm VO. The request carries the mapped
 * highscore type, the level bracket id and the start rank from the params. The reply's entries,
 * total size and bracket id are copied across. The ranking type is echoed from the params so that
 * listeners can tell which list the page belongs to.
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
    public class GetPlayerRankingInfoServerCommand : ConfirmActionSyncServerCommand
        <RequestHighscoreInfoNetwork, ResponseHighscoreInfoNetwork, GetPlayerRankingInfoConfirmSignal, GetPlayerRankingInfoConfirmVO>
    {

        /// <summary>
        /// Supplies the ranking type, level bracket id and start rank that shape the request, and
        /// the ranking type echoed into the confirm.
        /// </summary>
        [Inject]
        public GetPlayerRankingInfoVO Params { get; set; }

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

        protected override void OnSuccessfulResponse(ResponseHighscoreInfoNetwork responseMessage, GetPlayerRankingInfoConfirmVO confirmVo)
        {
            confirmVo.Entries = GetRankingEntries(responseMessage.Entries);
            confirmVo.RankingSize = responseMessage.HighscoreSize;
            // Taken from the reply rather than the params, so the confirm reflects the bracket the
            // server actually answered for.
            confirmVo.LevelBracketId = responseMessage.LevelBracketId;
            confirmVo.RankingType = Params.RankingType;
        }

        private List<PlayerRankingEntryVO> GetRankingEntries(List<DataPlayerHighscoreEntryInfoNetwork> serverEntries)
        {
            // Copies each server entry field by field, keeping server order. The server Id becomes
            // PlayerId, and an empty server list gives an empty result list.
            var rankingEntries = new List<PlayerRankingEntryVO>();
            for (var i = 0; i < serverEntries.Count; i++)
            {
                var serverEntry = serverEntries[i];
                var entry = new PlayerRankingEntryVO()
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
