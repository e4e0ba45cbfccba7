/*
 * Drives the running game's dialogs, asset bundles and localization through its injected signals
 * and services. Dialogs are opened and closed by dispatching signals, then frames run until the
 * view appears or is destroyed, and listener counts show the mediator registering and
 * unregistering. Asset checks ask the shared provider or a provider component for the confirmation
 * dialog prefab and wait for its delivery. Tests put back what they change (language, open
 * dialogs, the platform manifest) in finally blocks, since all test classes share the one game.
 */
using com.elroria.actionRTS.commons.ui.view.mediators;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.localization.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.model.assetBundles;
using com.elroria.assetbundle.locale.model;
using com.elroria.assetbundle.utils.helpers;
using Core.Localization;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    [Collection("game")]
    public class UiAndAssetsTests {
        private readonly GameFixture game;
        public UiAndAssetsTests(GameFixture game) { this.game = game; }

        [Fact]
        public void ConfirmationDialogOpensWithItsMediatorAndClosesWithoutIt() {
            Assert.True(game.Started);
            IDialogService dialogs = game.Get<IDialogService>();
            UpdateDialogSignal updates = game.Get<UpdateDialogSignal>();
            // Baseline taken before opening: the mediator adds one listener while registered and
            // must remove it, so counts are compared against this value, not a fixed number.
            int updateListeners = updates.numListeners;
            // The same id is used later to close this dialog and to check it is no longer
            // scheduled.
            ScreenIdentifier id = new ScreenIdentifier(ScreenIdentifier.Dialog.ConfirmationDialog, "UiAndAssetsTests");
            OpenDialogVO dialog = new OpenDialogVO(id, new ConfirmationDialogPropertiesVO("alert_leaveGame_dialog_title", "alert_leaveGame_dialog_text"));

            game.Get<OpenDialogSignal>().Dispatch(dialog, DialogPriority.ForceForeground);
            // The view is mediated once the scene's context has mapped its bindings.
            Assert.True(Frames.Until(() => dialog.View != null && dialog.View.GetComponent<ConfirmationDialogMediator>() != null));
            ConfirmationDialogView view = Assert.IsType<ConfirmationDialogView>(dialog.View);
            GameObject viewObject = view.gameObject;
            Assert.Same(dialog, dialogs.CurrentDialog);
            // OnRegister: listens for updates and close requests and hands the properties to the view.
            Assert.Equal(updateListeners + 1, updates.numListeners);
            // Two handlers on the close button while mediated; after removal one remains, so the
            // difference is the mediator's.
            Assert.Equal(2, view.CloseButtonClicked.GetInvocationList().Length);
            Assert.Equal(Localize.Text("alert_leaveGame_dialog_title"), view.Title.TextObject.text);

            game.Get<CloseDialogSignal>().Dispatch(id);
            // A destroyed GameObject compares equal to null under the engine's overloaded
            // equality, so the wait ends once the view is gone, two seconds at most.
            Assert.True(Frames.Until(() => viewObject == null, 2));
            Assert.Null(dialog.View);
            Assert.False(dialogs.IsDialogScheduled(id));
            // OnRemove: both listeners are gone again.
            Assert.Equal(updateListeners, updates.numListeners);
            Assert.Single(view.CloseButtonClicked.GetInvocationList());
        }

        [Fact]
        public void ShippedBundlesGiveAnAssetAndTextsFollowTheChosenLanguage() {
            Assert.True(game.Started);
            GameObject prefab = null;
            // The callback may run frames later when the bundle delivers, so the prefab is polled
            // rather than read right after the call.
            AssetProvider.Instance.GetAsset<GameObject>(ScreenIdentifier.Dialog.ConfirmationDialog, asset => prefab = asset);
            Assert.True(Frames.Until(() => prefab != null));
            Assert.NotNull(prefab.GetComponent<ConfirmationDialogView>());

            SetLanguageSignal setLanguage = game.Get<SetLanguageSignal>();
            ILocaleModel locale = game.Get<ILocaleModel>();
            IUserPrefsService prefs = game.Get<IUserPrefsService>();
            // Polish is set inside try so that English is restored even when an assertion fails,
            // leaving later tests in the language they expect.
            try {
                setLanguage.Dispatch("pl_PL");
                Assert.True(Frames.Until(() => Localize.LanguageName == "Polski"));
                Assert.Equal("Tak", Localize.Text("generic_button_yes"));
                // The locale's language code is the part before the underscore, while the saved
                // preference keeps the full locale.
                Assert.Equal("pl", locale.CurrentLanguageCode);
                Assert.Equal("pl_PL", prefs.Language);
            } finally {
                setLanguage.Dispatch("en_US");
            }
            Assert.True(Frames.Until(() => Localize.LanguageName == "English"));
            Assert.Equal("Yes", Localize.Text("generic_button_yes"));
            Assert.Equal("en_US", prefs.Language);
        }

        /// <summary>An asset given to a provider component's Setup is replaced by the one the bundles deliver.</summary>
        [Fact]
        public void ProviderComponentReplacesTheGivenAssetWithTheLoadedOne() {
            Assert.True(game.Started);
            // Both objects are created in the scene and destroyed in finally, whatever the
            // outcome.
            GameObject holder = new GameObject("UiAndAssetsTests.Provider"), existing = new GameObject("UiAndAssetsTests.Existing");
            try {
                AssetProviderComponent<GameObject> provider = holder.AddComponent<AssetProviderComponent<GameObject>>();
                // The component is kept after loading so its replaced asset can still be read
                // below.
                provider.DestroyAfterLoad = false;
                provider.Setup(existing, ScreenIdentifier.Dialog.ConfirmationDialog);
                // Setup starts with the given object; the wait ends when the loaded prefab takes
                // its place.
                Assert.True(Frames.Until(() => provider.AssetToReplace != existing));
                Assert.NotNull(provider.AssetToReplace.GetComponent<ConfirmationDialogView>());
            } finally {
                Object.Destroy(holder);
                Object.Destroy(existing);
            }
        }

        /// <summary>What the game asks for but the shipped bundles lack is dropped, and what was shown stays.</summary>
        [Fact]
        public void MissingAssetsLeaveTheShownDialogAndLanguage() {
            Assert.True(game.Started);
            IDialogService dialogs = game.Get<IDialogService>();
            OpenDialogSignal openDialog = game.Get<OpenDialogSignal>();
            ScreenIdentifier shownId = new ScreenIdentifier(ScreenIdentifier.Dialog.ConfirmationDialog, "UiAndAssetsTests.Missing");
            ScreenIdentifier missingId = new ScreenIdentifier("NoSuchDialog");
            OpenDialogVO shown = new OpenDialogVO(shownId, new ConfirmationDialogPropertiesVO("warning_dialog_title", "generic_loading_error2"));
            try {
                openDialog.Dispatch(shown, DialogPriority.ForceForeground);
                Assert.True(Frames.Until(() => shown.View != null));
                // A dialog with no prefab is forgotten and the one below is in front again.
                openDialog.Dispatch(new OpenDialogVO(missingId), DialogPriority.ForceForeground);
                // Checked right after the dispatch with no frames run, so the missing dialog has
                // already been dropped by then.
                Assert.False(dialogs.IsDialogScheduled(missingId));
                Assert.Same(shown, dialogs.CurrentDialog);
                Assert.NotNull(shown.View);
            } finally {
                // The shown dialog is closed in finally so it does not stay open for later tests.
                game.Get<CloseDialogSignal>().Dispatch(shownId);
            }

            // A language with no pack leaves the texts, the locale and the saved choice as they were.
            string language = Localize.LanguageName, text = Localize.Text("generic_button_yes");
            string localeCode = game.Get<ILocaleModel>().LocaleCode, saved = game.Get<IUserPrefsService>().Language;
            game.Get<SetLanguageSignal>().Dispatch("de_DE");
            // Runs 0.2 seconds of frames with a condition that never holds; the result is ignored.
            Frames.Until(() => false, 0.2);   // time for a pack to arrive, were there one
            Assert.Equal(language, Localize.LanguageName);
            Assert.Equal(text, Localize.Text("generic_button_yes"));
            Assert.Equal(localeCode, game.Get<ILocaleModel>().LocaleCode);
            Assert.Equal(saved, game.Get<IUserPrefsService>().Language);
        }

        /// <summary>A platform manifest the file server lacks still ends the wait for it: the bundles load without it.</summary>
        [Fact]
        public void AMissingPlatformManifestEndsTheWaitForIt() {
            Assert.True(game.Started);
            AssetBundleModel bundles = game.Get<AssetBundleModel>();
            // The current manifest is saved so finally can put it back for the other tests.
            AssetBundleManifest manifest = AssetBundleManager.GetPlatformManifest();
            bool done = false;
            try {
                AssetBundleManager.SetPlatformManifest(null);
                // With no manifest set, the request must still end through its callback, which
                // sets done.
                bundles.AcquirePlatformManifest(() => done = true, "ios");
                Assert.True(Frames.Until(() => done));
            } finally {
                AssetBundleManager.SetPlatformManifest(manifest);
                // After restoring, the manifest is acquired again for android with an empty
                // callback.
                bundles.AcquirePlatformManifest(() => { }, "android");
            }
        }
    }
}
