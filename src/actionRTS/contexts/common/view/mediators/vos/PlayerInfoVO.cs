/*
 * Carries the values PlayerInfoView.Init shows: name, ranks, score and the property id that picks
 * its icon and label, the bracket, and the points-decay fraction.
 */
using com.elroria.actionRTS.contexts.main.rankings.vos;

namespace com.elroria.actionRTS.contexts.common.view.mediators.vos
{
    public class PlayerInfoVO
    {
        public RankingBracketVO Bracket { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public float NextPointsDecay { get; set; }
        public int RankAll { get; set; }
        public int RankBracket { get; set; }
        public long Score { get; set; }
        public int ScorePropertyId { get; set; }
        public int AllowedUnitAmount { get; set; }
    }
}
