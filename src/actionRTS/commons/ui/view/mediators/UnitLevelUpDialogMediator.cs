/*
 * Shows a unit level-up dialog. Collecting reports the unit and its shown level through the
 * last-seen signal, then closes the dialog.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.view.views.vos;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;


namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class UnitLevelUpDialogMediator : DialogMediator<UnitLevelUpDialogView, UnitLevelUpDialogPropertiesVO>
    {
		[Inject]
		public UpdateLastSeenUnitLevelUpSignal UpdateLastSeenLevelUp { get; set; }

        protected override void OnDialogRegister()
        {
			View.SetCallbacks(OnCollect);
        }

        protected override void OnDialogRemove()
        {
        }
        protected override void OnPropertiesUpdate(UnitLevelUpDialogPropertiesVO newScreenProperties)
        {
			View.SetProperties(newScreenProperties);
		}

		private void OnCollect()
		{
			// Reads from PreviousScreenProperties, so this relies on a properties update having
			// set UnitToLevelUp and LevelToShow before the collect tap.
			UnitEntity unitToLevelUp = PreviousScreenProperties.UnitToLevelUp;
			UpdateLastSeenLevelUp.Dispatch(unitToLevelUp, PreviousScreenProperties.LevelToShow);
			
			Close();
        }
    }
}
