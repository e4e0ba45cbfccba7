/*
 * Shows the level-up dialog. Both view callbacks report the dialog's level as the last seen
 * level-up and then close it.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.view.views.vos;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class PlayerLevelUpDialogMediator : DialogMediator<PlayerLevelUpDialogView, PlayerLevelUpDialogPropertiesVO>
    {
        #region Injects

        [Inject]
        public UpdateLastSeenLevelUpSignal UpdateLastSeenLevelUp { get; set; }

        #endregion

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnClose, OnClose);
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(PlayerLevelUpDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        #region callbacks & stuff

        private void OnClose()
        {
            // The level comes from the last properties pushed to the dialog and is dispatched
            // before Close.
            UpdateLastSeenLevelUp.Dispatch(PreviousScreenProperties.Level);
            Close();
        }

        #endregion //callbacks & stuff
    }
}
