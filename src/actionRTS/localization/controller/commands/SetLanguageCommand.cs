using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.assetbundle.locale.model;
using com.elroria.assetbundle.assetprovider;
using com.elroria.ggLog;
using UnityEngine;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.localization.controller.commands
{
	/// <summary>
	/// Handle the localization in the game.
	/// </summary>
    public class SetLanguageCommand : Command
    {
        /// <summary>
        /// Gets or sets the new language.
        /// </summary>
        /// <value>The new language.</value>
        [Inject]
        public string NewLanguage { get; set; }

        /// <summary>
        /// Gets or sets the localization init signal.
        /// </summary>
        /// <value>The localization init signal.</value>
        [Inject]
        public LocalizationInitSignal LocalizationInitSignal { get; set; }

        /// <summary>
        /// Gets or sets the user prefs service.
        /// </summary>
        /// <value>The user prefs service.</value>
        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        /// <summary>
        /// Gets or sets the locale model.
        /// </summary>
        /// <value>The locale model.</value>
        [Inject]
        public ILocaleModel LocaleModel { get; set; }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            // The language id doubles as the asset name. Nothing changes until the asset has
            // loaded, so a failed load leaves the current language and the saved preference as
            // they were.
            AssetProvider.Instance.GetAsset<TextAsset>(NewLanguage, (languageData) =>
                {
                    if (languageData == null)
                    {
                        GGLog.LogWarning("Could not load language: " + NewLanguage + ".bytes", LogMessageType.Localization);
                        return;
                    }

                    GGLog.Log("Switching language to: " + NewLanguage, LogMessageType.Localization);
                    UserPrefsService.Language = NewLanguage;
                    // The id must have the form language_country, as in "de_DE" giving "de" and
                    // "DE". An id without an underscore makes splitLanguage[1] throw inside the
                    // callback.
                    string[] splitLanguage = NewLanguage.Split('_');
                    LocaleModel.LocaleCode = NewLanguage;
                    LocaleModel.CurrentLanguageCode = splitLanguage[0];
                    LocaleModel.CurrentCountryCode = splitLanguage[1];
                    // Dispatched last, so listeners already see the saved preference and the new
                    // codes on the locale model.
                    LocalizationInitSignal.Dispatch();
                });
        }
    }
}
