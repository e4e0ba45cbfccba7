/*
 * Carries a dialog's name and trigger name into dialog tracking events.
 */
namespace com.elroria.actionRTS.contexts.main.utils.vos
{
    public class DialogTrackingVO
    {
        public string DialogName;
        public string DialogTriggerName;
    }
}
