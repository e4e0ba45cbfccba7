namespace com.elroria.actionRTS.ui.view.views
{
    /// <summary>
    /// View of a panel (HUD parts, markers, overlays). Panels stay until closed and are updated in
    /// place.
    /// </summary>
    public class PanelScreenView : ScreenView
    {
    }
}
