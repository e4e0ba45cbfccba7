/*
 * Empty payload type carried by OpenEventIconPanelSignal; it holds no data.
 */
namespace com.elroria.actionRTS.commons.ui.signals.vo
{
    public class EventIconPanelVO
    {
    }
}
