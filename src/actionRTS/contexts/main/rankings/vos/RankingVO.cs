/*
 * Data holder tying a ranking bracket and ranking type to a reset time.
 */
using com.elroria.actionRTS.contexts.main.rankings.enums;

namespace com.elroria.actionRTS.contexts.main.rankings.vos
{
    public class RankingVO
    {
        public RankingBracketVO Bracket { get; set; }
        public RankingType Type { get; set; }
	    public long ResetTime { get; set; }
    }
}
