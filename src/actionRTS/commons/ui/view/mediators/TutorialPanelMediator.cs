/*
 * Binds TutorialPanelView to TutorialPanelPropertiesVO through the panel mediator base. The
 * register, remove and properties hooks are all empty.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;


namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class TutorialPanelMediator : PanelMediator<TutorialPanelView, TutorialPanelPropertiesVO>
    {

        protected override void OnPanelRegister()
        {
        }

        protected override void OnPanelRemove()
        {
        }

        protected override void OnPropertiesUpdate(TutorialPanelPropertiesVO newScreenProperties)
        {
        }
    }
}
