/*
 * Dialog inputs: the rankings to page through, the player id highlighted in the list, and the
 * score property shown in the header.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.main.rankings.view.mediators.vos
{
    public class RankingDialogPropertiesVO : IScreenPropertiesVO
    {
        public IList<RankingVO> AvailableRankings { get; set; }

        public int PlayerId { get; set; }
        public int ScorePropertyId { get; set; }
    }
}
