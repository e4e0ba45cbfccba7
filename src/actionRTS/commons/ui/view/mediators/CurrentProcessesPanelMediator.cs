/*
 * Mediates the current processes panel: it gives the view a click callback that dispatches
 * OpenCurrentProcessesDialogSignal and passes new properties straight to the view. Nothing is
 * subscribed, so OnPanelRemove has nothing to undo.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class CurrentProcessesPanelMediator:PanelMediator<CurrentProcessesPanelView, CurrentProcessesPanelPropertiesVO>
    {
        [Inject]
        public OpenCurrentProcessesDialogSignal OpenCurrentProcessesDialogSignal { get; set; }

        protected override void OnPanelRegister()
        {
            View.SetCallback(OnButtonClick);
        }

        protected override void OnPanelRemove()
        {
        }

        protected override void OnPropertiesUpdate(CurrentProcessesPanelPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnButtonClick()
        {
            OpenCurrentProcessesDialogSignal.Dispatch();
        }
    }
}
