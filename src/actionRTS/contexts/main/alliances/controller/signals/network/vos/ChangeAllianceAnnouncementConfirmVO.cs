/*
 * Payload carrying the announcement text for ChangeAllianceAnnouncementConfirmSignal listeners.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class ChangeAllianceAnnouncementConfirmVO
    {
        public string Announcement { get; set; }
    }
}
