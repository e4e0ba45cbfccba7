using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    /// <summary>
    /// Description: HUD view for the playerbase view.
    /// It is a panel because it covers all the screen.
    /// </summary>
    public class BaseManagementHudPanelView : PanelScreenView
    {   
    }
}
