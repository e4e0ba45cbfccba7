/*
 * Strange signal type carrying an EventIconPanelVO, which itself holds no data.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenEventIconPanelSignal : Signal<EventIconPanelVO>
    {
    }
}
