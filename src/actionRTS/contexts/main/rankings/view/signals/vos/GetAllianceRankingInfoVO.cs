/*
 * Payload for an alliance ranking page: ranking type, level bracket id, and start rank, which is 0
 * for the first page.
 */
using com.elroria.actionRTS.contexts.main.rankings.enums;

namespace com.elroria.actionRTS.contexts.main.rankings.view.signals.vos
{
    public class GetAllianceRankingInfoVO
    {
        public RankingType RankingType { get; set; }
        public int LevelBracketId { get; set; }
        public int StartRank { get; set; }
    }
}
