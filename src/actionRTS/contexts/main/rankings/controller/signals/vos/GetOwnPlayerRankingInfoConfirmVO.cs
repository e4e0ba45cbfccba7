/*
 * Holds the single PlayerInfoVO that the own-player ranking command fills with ranks, score,
 * bracket and decay.
 */
using com.elroria.actionRTS.contexts.main.rankings.vos;
using com.elroria.actionRTS.contexts.common.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;

namespace com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos
{
    public class GetOwnPlayerRankingInfoConfirmVO
    {
        public PlayerInfoVO PlayerInfo { get; set; }
    }
}
