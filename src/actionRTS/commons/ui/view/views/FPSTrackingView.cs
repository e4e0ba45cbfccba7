using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Scene object whose mediator measures the frame rate after each scene load.
    /// </summary>
    public class FPSTrackingView : View
    {
    }
}
