/*
 * Drives the running game, shared with other test classes through the "game" collection, by
 * dispatching its cheat and pause signals and sending host commands, then polling frames with
 * Frames.Until until a view or a service shows the expected state. Open, Click and Dismiss wrap
 * that polling, and Texts flattens a view's labels for one-line assertions. In the event test,
 * each cheat is awaited in its service, the dialog the game opens by itself is closed, and then
 * the icon click opens the dialog that is checked. The pause test binds its own signal to the
 * scheduling command for one dispatch and reads the notification service's private device by
 * reflection.
 */
using System.Linq;
using System.Reflection;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.cheats.view.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.notifications.controller.commands;
using Core.Localization;
using Core.PushNotifications;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    /// <summary>The event icons and dialogs of the base, the production notification on pause and the language list, played
    /// through the game's own signals and the host's input.</summary>
    [Collection("game")]
    public class EventViewsAndSettingsTests {
        private readonly GameFixture game;
        public EventViewsAndSettingsTests(GameFixture game) { this.game = game; }

        /// <summary>
        /// Polls up to 10 frames for any T whose object is active in the hierarchy, so inactive
        /// copies in the scene are skipped. The assignment inside the lambda keeps the view that
        /// ended the wait, and that view is returned. On timeout the test fails with the type's
        /// name.
        /// </summary>
        private static T Open<T>() where T : Component {
            T view = null;
            Assert.True(Frames.Until(() => (view = Object.FindObjectsOfType<T>().FirstOrDefault(v => v.gameObject.activeInHierarchy)) != null, 10), typeof(T).Name + " not shown");
            return view;
        }

        /// <summary>Clicks the button as the player does once it shows.</summary>
        private static void Click(string name) {
            // The host's click is sent only after an active button with that exact object name
            // exists within 5 frames. Otherwise the test fails with the name.
            Assert.True(Frames.Until(() => Object.FindObjectsOfType<Button>().Any(b => b.name == name && b.gameObject.activeInHierarchy), 5), name + " not shown");
            Host.Program.Run("click " + name);
        }

        /// <summary>For a second, closes the dialogs of that kind the game shows by itself (an event's dialog as it starts).</summary>
        private static void Dismiss<T>(System.Func<T, Button> close) where T : Component {
            // The predicate always returns false, so Frames.Until runs for its whole limit of 1
            // and its result is ignored. On each pass every T found has its close button's onClick
            // invoked, which also catches dialogs that appear a little late.
            Frames.Until(() => { foreach (T shown in Object.FindObjectsOfType<T>()) close(shown).onClick.Invoke(); return false; }, 1);
        }

        /// <summary>
        /// Only active Text components are gathered, in hierarchy order, and joined with " | ". Two
        /// labels give "English | Polski".
        /// </summary>
        private static string Texts(Component view) { return string.Join(" | ", view.GetComponentsInChildren<Text>().Select(t => t.text)); }

        [Fact]
        public void PrimeTimeAndPrimeDayIconsOpenTheirDialogsWithOfferAndTimeLeft() {
            game.InTheBase();
            // The first argument comes back as the dialog's "30%". The second is what the "14m"
            // remaining-time prefix below is checked against.
            game.Get<TriggerPrivatePrimeTimeCheatSignal>().Dispatch(30f, 900);
            // The service is polled rather than read once, so the icon is clicked only after the
            // prime time it reports carries the cheat's bonus.
            Assert.True(Frames.Until(() => game.Get<IPrimeTimeService>().GetPrimeTimeInfo()?.BonusPremium == 30));
            // Closes the dialog the game showed when the event started, so Open below returns the
            // one the icon click opens rather than that earlier copy.
            Dismiss<PrimeTimeDialogView>(d => d.CloseButton);
            Click("PrimeTimeButton");
            PrimeTimeDialogView primeTime = Open<PrimeTimeDialogView>();
            Assert.Equal("30%", primeTime.PrimeTimePercentage.text);
            // StartsWith rather than Equal, because the remaining time keeps counting down while
            // frames pass.
            Assert.StartsWith("14m", primeTime.PrimeTimeTimeRemaining.text);
            primeTime.CloseButton.onClick.Invoke();

            // Same flow for the prime day: the cheat's day is awaited in the service before the
            // icon is clicked, then the amount, the remaining-time prefix and at least one reward
            // row are checked.
            game.Get<ActivePrimeDayCheatSignal>().Dispatch(2);
            Assert.True(Frames.Until(() => game.Get<IPrimeDaysService>().GetPrimeDaysInfo()?.ActivePrimeDay == 2));
            Dismiss<PrimeDaysDialogView>(d => d.CloseButton);
            Click("PrimeDaysButton");
            PrimeDaysDialogView primeDay = Open<PrimeDaysDialogView>();
            Assert.Equal("200", primeDay.HardCurrencyAmount.text);
            Assert.StartsWith("23h", primeDay.TimeRemaining.text);
            Assert.NotEmpty(primeDay.GetComponentsInChildren<RewardItemView>());
            primeDay.CloseButton.onClick.Invoke();
        }

        /// <summary>
        /// A signal type that only this test declares; binding it below lets the test run the
        /// scheduling command directly with a true argument.
        /// </summary>
        private class PauseSignal : Signal<bool> { }

        [Fact]
        public void PausingSchedulesTheProductionNotification() {
            Assert.True(game.Started);
            INotificationService service = game.Get<INotificationService>();
            // The cast fails if the service's private "device" field holds another type.
            DeviceNotifications device = (DeviceNotifications)service.GetType().GetField("device", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            // Once() lets the binding fire a single time, so the shared context does not keep it
            // after this dispatch.
            game.Main.commandBinder.Bind<PauseSignal>().To<ScheduleAbsentLocalNotificationsCommand>().Once();
            game.Get<PauseSignal>().Dispatch(true);
            // Searched by localized title because the scheduled notifications are stored by id;
            // LastOrDefault takes the latest if several carry that title.
            DeviceNotifications.LocalNotification production = device.Scheduled.Values.LastOrDefault(n => n.Title == Localize.Text("localNotification_resourceProduction_title"));
            Assert.NotNull(production);
            // Both values are Unix seconds, so the notification must lie between 60 and 100000
            // seconds ahead of now.
            Assert.InRange(production.Timestamp - System.DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 60, 100000);
        }

        [Fact]
        public void TheLanguageListOffersTheOtherLanguageForConfirmation() {
            game.InTheBase();
            Host.Program.Run("click MoreButton");
            Host.Program.Run("click LanguageButton");
            LanguageDialogView languages = Open<LanguageDialogView>();
            // Exactly these two entries, in this order, are expected as the list's texts.
            Assert.Equal("English | Polski", Texts(languages));
            Host.Program.Run("click Polski");
            LanguageConfirmationDialogView confirmation = Open<LanguageConfirmationDialogView>();
            Assert.Equal("Switch the language to Polski?", Texts(confirmation));
            // Declining keeps the current language; the list is then closed and the More menu is
            // toggled back.
            Host.Program.Run("click NoButton");
            Host.Program.Run("click LanguageDialogView.CloseButton");
            Host.Program.Run("click MoreButton");
            // Unity's overloaded == treats a destroyed object as null, so this waits until the
            // list's view is destroyed, not just hidden.
            Assert.True(Frames.Until(() => languages == null));
        }
    }
}
