/*
 * Payload for GetSearchAllianceByNameConfirmSignal carrying one AllianceEntryVO, which is null
 * unless assigned.
 */
using com.elroria.actionRTS.contexts.main.alliances.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class GetSearchAllianceByNameConfirmVo
    {
        public AllianceEntryVO Alliance { get; set; }
    }
}
