/*
 * Page request fields for type, bracket and start rank, laid out like the player and alliance
 * request payloads.
 */
using com.elroria.actionRTS.contexts.main.rankings.enums;

namespace com.elroria.actionRTS.contexts.main.rankings.view.signals.vos
{
    public class GetRankingInfoVO
    {
        public RankingType RankingType { get; set; }
        public int LevelBracketId { get; set; }
        public int StartRank { get; set; }
    }
}
