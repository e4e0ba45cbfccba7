/*
 * Runs the battle detail dialog. On register it gives the view three button actions. Each
 * properties update passes the VO to the view and then dispatches the navigation event that
 * reports the dialog as opened. The base and map actions load a scene through LoadSceneSignal, and
 * the base action checks the previous screen's login flag first. The help action opens the help
 * dialog with the defeat-dialog trigger.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.mediation.api;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui
{
    public class BattleDetailDialogMediator : DialogMediator<BattleDetailDialogView, BattleDetailDialogPropertiesVO>
    {
        [Inject] public BattleDetailsOpenedNavigationEventSignal BattleDetailsOpenedNavigationEventSignal { get; set; }
        [Inject] public LoadSceneSignal LoadSceneSignal { get; set; }

        protected override void OnDialogRegister()
        {
            // The three actions are passed by position as base, map and help, so the view's
            // parameter order must match this call.
            View.Init(GoToBase, GoToMap, ShowHelp);
        }

        protected override void OnDialogRemove() { }

        protected override void OnPropertiesUpdate(BattleDetailDialogPropertiesVO properties)
        {
            View.SetProperties(properties);
            // This runs on every properties update, not only the first, so the opened event can be
            // dispatched more than once while one dialog is open.
            OnOpenFinish();
        }

        private void GoToMap()
        {
            // Logged in or not, the player goes to the saga map; logged-out players play it as a
            // demo.
            SceneEnum sceneEnum = SceneEnum.SagaMap;
            // The empty dictionary means the scene is loaded with no extra parameters.
            LoadSceneSignal.Dispatch(sceneEnum, new Dictionary<string, object>(), false);
        }

        private void GoToBase()
        {
            // Without a login there is no base, so the saga map is loaded instead.
            SceneEnum sceneEnum = PreviousScreenProperties.IsLoggedIn ? SceneEnum.BaseManagement : SceneEnum.SagaMap;
            LoadSceneSignal.Dispatch(sceneEnum, new Dictionary<string, object>(), false);
        }

        private void ShowHelp()
        {
            OpenDialogVO openDialogVO = new OpenDialogVO(
                new ScreenIdentifier("HelpDialog", "Default"),
                new commons.ui.vos.HelpDialogPropertiesVO
                { HelpTrigger = commons.ui.view.views.HelpDialogView.HelpTrigger.DefeatDialog }
            );
            // The help dialog is opened with ForceForeground priority above this dialog, and the
            // detail dialog itself stays registered.
            OpenDialogSignal.Dispatch(openDialogVO, DialogPriority.ForceForeground);
        }

        private void OnOpenFinish()
        {
            BattleDetailsOpenedNavigationEventSignal.Dispatch();
        }
    }
}
