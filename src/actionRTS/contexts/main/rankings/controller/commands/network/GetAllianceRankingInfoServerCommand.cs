/*
 * Requests a section of an alliance ranking from the server, starting at a given rank, and fills
 * the confirm data from the reply. The overrides supply the command type and a request built from
 * the injected parameters. On a successful response they copy the entries, ranking size and level
 * bracket into the confirm VO. The confirm signal and VO types come from the base class's type
 * arguments.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.view.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using static Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Highscore;
using Gen.Com.Elroria.Rts.Commands.Requests.Highscore;
using Gen.Com.Elroria.Rts.Highscores;

namespace com.elroria.actionRTS.contexts.main.rankings.controller.commands.network
{
    public class GetAllianceRankingInfoServerCommand : ConfirmActionSyncServerCommand<RequestHighscoreAllianceInfoNetwork, ResponseHighscoreAllianceInfoNetwork, GetAllianceRankingInfoConfirmSignal,
        GetAllianceRankingInfoConfirmVO>
    {
        #region Injects

        [Inject]
        public GetAllianceRankingInfoVO Params { get; set; }
        #endregion


        #region Overrides
        protected override DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandType.HighscoreAllianceInfo;
        }

        protected override RequestHighscoreAllianceInfoNetwork ServerRequestParams()
        {
            // The UI ranking type is converted to the server's highscore type and wrapped in its
            // own message.
            DataHighscoresNetwork.DataHighscoresType highscoreType = RankingUtility.RankingTypeToHighscoreType(Params.RankingType);
            var highscore = new DataHighscoresNetwork
            {
                Value = highscoreType
            };

            var request = new RequestHighscoreAllianceInfoNetwork
            {
                HighscoreType = highscore,
                LevelBracketId = Params.LevelBracketId,
                Rank = Params.StartRank
            };

            return request;
        }

        protected override void OnSuccessfulResponse(ResponseHighscoreAllianceInfoNetwork responseMessage, GetAllianceRankingInfoConfirmVO confirmVo)
        {
            confirmVo.Entries = GetRankingEntries(responseMessage.Entries);
            confirmVo.RankingSize = responseMessage.HighscoreSize;
            confirmVo.LevelBracketId = responseMessage.LevelBracketId;
            // The ranking type comes from the request parameters, while the level bracket comes
            // from the response.
            confirmVo.RankingType = Params.RankingType;
        }

        #endregion


        #region Serverdata mapping
        private List<PlayerRankingEntryVO> GetRankingEntries(List<Gen.Com.Elroria.Rts.Commands.Data.DataAllianceHighscoreEntryInfoNetwork> serverEntries)
        {
            var result = new List<PlayerRankingEntryVO>();
            // Entries keep the server's order; an empty list gives an empty result.
            for (int i = 0; i < serverEntries.Count; i++)
            {
                var serverEntry = serverEntries[i];
                // Alliance entries reuse the player entry type: the alliance Id goes into
                // PlayerId, and Level is always 0.
                var entry = new PlayerRankingEntryVO
                {
                    Name = serverEntry.Name,
                    PlayerId = serverEntry.Id,
                    Level = 0,
                    Rank = serverEntry.Rank,
                    Score = serverEntry.Score
                };

                result.Add(entry);
            }

            return result;
        }
        #endregion
    }
}
