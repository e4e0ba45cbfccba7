/*
 * Payload for GetRecommendedAlliancesConfirmSignal holding a list of AllianceEntryVO entries; the
 * list is null until assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.alliances.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class GetRecommendedAlliancesConfirmVo
    {
        public List<AllianceEntryVO> RecommendedAlliances { get; set; }
    }
}
