/*
 * Feeds the game the host's input commands: "tap" on a scene object by name, picked through the
 * camera, and "click" on a button identified by its localized label. The first test brings the
 * game into base management past the tutorial and waits for the slot to report unlocked before
 * tapping it. The second opens a confirmation dialog by signal, clicks its yes label, and checks
 * that the button's callback ran and the view was destroyed.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using Core.Localization;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    /// <summary>The player's input as the host gives it: touches picked through the camera, buttons by their texts.</summary>
    [Collection("game")]
    public class HostInputTests {
        private readonly GameFixture game;
        public HostInputTests(GameFixture game) { this.game = game; }

        [Fact]
        public void TapOnAnEmptyBaseSlotIsPickedThroughTheCameraAndOffersTheBuildings() {
            Assert.True(game.WaitPlaying());
            Host.Program.Run("console teachSkip");   // no teaching step holds the base's input
            // Skipping the tutorial restarts the app, so the fresh session has to be awaited
            // again.
            game.Restart("tutSkip");
            Assert.True(game.WaitPlaying());
            if (game.Get<ISceneModel>().ActiveScene != SceneEnum.BaseManagement) {   // the first battle, left unfinished, resumes first
                Host.Program.Run("console GoToBase");
                Assert.True(Frames.Until(() => !game.Get<ISceneModel>().IsLoading && game.Get<ISceneModel>().ActiveScene == SceneEnum.BaseManagement, 60));
            }
            // ?. covers the slot object not existing yet, and == true turns the nullable result
            // into false until the slot is found and reports unlocked.
            Assert.True(Frames.Until(() => GameObject.Find("slot 120000006")?.GetComponent<BuildingSlotView>().Unlocked == true));   // the slots' state is read
            // The host picks the object through the camera; this wait is for the selection dialog
            // the tap opens.
            Host.Program.Run("tap slot 120000006");
            Assert.True(Frames.Until(() => Object.FindObjectOfType<BuildingSelectionDialogView>() != null, 10));
        }

        [Fact]
        public void ConfirmationRowsComeFromThePoolsAndAreClickedByTheirText() {
            Assert.True(game.WaitPlaying());
            bool yes = false;
            // The no button, listed first, has no callback; only the yes button's callback sets
            // the flag checked below.
            OpenDialogVO dialog = new OpenDialogVO(new ScreenIdentifier("ConfirmationDialog", "HostInputTests"),
                new ConfirmationDialogPropertiesVO("alert_leaveGame_dialog_title", "alert_leaveGame_dialog_text", new List<ConfirmationButtonVO> {
                    new ConfirmationButtonVO("generic_button_no", true), new ConfirmationButtonVO("generic_button_yes", false, () => yes = true) }));
            game.Get<OpenDialogSignal>().Dispatch(dialog, DialogPriority.ForceForeground);
            Assert.True(Frames.Until(() => dialog.View != null));
            // The GameObject is kept so the wait below can use Unity's null equality on it to
            // detect that the dialog was destroyed.
            GameObject view = dialog.View.gameObject;

            // The label is looked up through the same localization as the button's text, so the
            // click matches whatever language is active.
            Host.Program.Run("click " + Localize.Text("generic_button_yes"));
            // Checked without waiting for frames, so the callback must run during the host's
            // click.
            Assert.True(yes);
            Assert.True(Frames.Until(() => view == null, 5));
        }
    }
}
