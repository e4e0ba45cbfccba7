/*
 * Mediates the building info dialog: property updates go to the view unchanged, and both the back
 * and cancel callbacks given to the view close the dialog.
 */
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
    public class BuildingInfoDialogMediator : DialogMediator<BuildingInfoDialogView, BuildingInfoDialogPropertiesVO>
    {

        protected override void OnDialogRegister()
        {
            // The callbacks are passed in the order the view's SetCallbacks expects, with back
            // first and then cancel.
            View.SetCallbacks(OnBack, OnCancel);
        }
        protected override void OnDialogRemove()
        {
        }
        protected override void OnPropertiesUpdate(BuildingInfoDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnBack()
        {
            Close();
        }

        private void OnCancel()
        {
            Close();
        }
    }
}
