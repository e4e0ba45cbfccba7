/*
 * Payload for FoundAllianceConfirmSignal: the alliance name plus a long MissingHardCurrency
 * amount.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class FoundAllianceConfirmVO
    {
        public string AllianceName { get; set; }
        public long MissingHardCurrency { get; set; }
    }
}
