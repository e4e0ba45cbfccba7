/*
 * Payload for the resources panel signals, where HideHelpButton defaults to true and
 * HideFeedbackButton to false.
 */
namespace com.elroria.actionRTS.commons.ui.signals.vo
{
    public class ResourcePanelVO
    {
        public bool HideHelpButton = true;

        public bool HideFeedbackButton { get; set; }
    }
}
