/*
 * Strange signal carrying a ResourcePanelVO, the same payload as the open signal.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class UpdateResourcesPanelSignal : Signal<ResourcePanelVO>
    {
    }
}
