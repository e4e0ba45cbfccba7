using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    /// <summary>
    /// Mediator of the waiting panel shown while a server request is answered; the panel fades in
    /// by itself and is closed by whoever opened it.
    /// </summary>
    public class WaitingPanelMediator : PanelMediator<WaitingPanelView>
    {
    }
}
