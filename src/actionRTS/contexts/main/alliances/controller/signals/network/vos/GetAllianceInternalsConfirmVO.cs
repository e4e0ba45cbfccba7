/*
 * Payload carrying the announcement text for GetAllianceInternalsConfirmSignal listeners.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class GetAllianceInternalsConfirmVO
    {
        public string Announcement { get; set; }
    }
}
