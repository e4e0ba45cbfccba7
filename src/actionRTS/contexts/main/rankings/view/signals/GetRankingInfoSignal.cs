/*
 * Strange signal carrying a ranking page request with type, bracket and start rank.
 */
using com.elroria.actionRTS.contexts.main.rankings.view.signals.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.rankings.view.signals
{
    public class GetRankingInfoSignal : Signal<GetRankingInfoVO>
    {
    }
}
