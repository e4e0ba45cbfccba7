/*
 * Strange signal whose payload is a single RankingType value.
 */
using com.elroria.actionRTS.contexts.main.rankings.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.rankings.view.signals
{
    public class OpenRankingDialogSignal : Signal<RankingType>
    {
    }
}
