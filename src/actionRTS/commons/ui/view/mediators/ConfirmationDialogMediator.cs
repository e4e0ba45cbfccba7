/*
 * Connects the confirmation dialog view to its properties. Registration and removal do nothing,
 * and each properties update passes straight to the view, so the mediator holds no state or
 * listeners of its own.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class ConfirmationDialogMediator : DialogMediator<ConfirmationDialogView, ConfirmationDialogPropertiesVO>
    {
        protected override void OnDialogRegister()
        {
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(ConfirmationDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }
    }
}
