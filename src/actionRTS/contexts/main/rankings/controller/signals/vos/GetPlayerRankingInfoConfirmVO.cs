/*
 * Holds one page of PlayerRankingEntryVO results together with the answered level bracket id, the
 * total ranking size and the requesting ranking type.
 */
using com.elroria.actionRTS.contexts.main.rankings.vos;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.rankings.enums;

namespace com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos
{
    public class GetPlayerRankingInfoConfirmVO
    {
        public List<PlayerRankingEntryVO> Entries { get; set; }

        public int LevelBracketId { get; set; }

        public int RankingSize { get; set; }

        public RankingType RankingType { get; set; }
    }
}
