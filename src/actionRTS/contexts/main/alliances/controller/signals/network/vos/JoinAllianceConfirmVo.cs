/*
 * Payload carrying the alliance name for JoinAllianceConfirmSignal listeners.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class JoinAllianceConfirmVo
    {
        public string AllianceName { get; set; }
    }
}
