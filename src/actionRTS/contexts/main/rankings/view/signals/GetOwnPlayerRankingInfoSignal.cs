/*
 * Strange signal carrying the ranking type whose own-player entry is requested.
 */
using com.elroria.actionRTS.contexts.main.rankings.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.rankings.view.signals
{
    public class GetOwnPlayerRankingInfoSignal : Signal<RankingType>
    {
    }
}
