/*
 * Payload carrying the description text for ChangeAllianceDescriptionConfirmSignal listeners.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class ChangeAllianceDescriptionConfirmVO
    {
        public string Description { get; set; }
    }
}
