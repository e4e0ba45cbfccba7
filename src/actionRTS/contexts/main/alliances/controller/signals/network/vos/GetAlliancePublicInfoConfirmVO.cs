/*
 * Payload for GetAlliancePublicInfoConfirmSignal. CurrentMemberCount and AveragePvpPoints are
 * stored as double rather than int.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class GetAlliancePublicInfoConfirmVO
    {
        public string Description { get; set; }
        public double CurrentMemberCount { get; set; }
        public string LeaderName { get; set; }
        public double AveragePvpPoints { get; set; }
    }
}
