/*
 * Strange signal carrying a player ranking page request from RankingDialogMediator.
 */
using com.elroria.actionRTS.contexts.main.rankings.view.signals.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.rankings.view.signals
{
    public class GetPlayerRankingInfoSignal : Signal<GetPlayerRankingInfoVO>
    {
    }
}
