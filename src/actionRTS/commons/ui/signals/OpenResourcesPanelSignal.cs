/*
 * Strange signal carrying a ResourcePanelVO with the panel's button-hiding flags.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenResourcesPanelSignal : Signal<ResourcePanelVO>
    {
    }
}
