/*
 * Loads the current locale's language asset asynchronously and initializes the localization system
 * from it, trying a fixed fallback language when that asset is missing. Execute retains the
 * command, dispatches a funnel event and requests the asset named by LocaleModel.LocaleCode; the
 * callback then calls either InitLocalize or LoadFallbackLanguage. InitLocalize deserializes the
 * bytes, lowercases every key, initializes Localize, saves the code to user prefs and dispatches
 * LanguageLoadedSignal before releasing. The command stays retained until InitLocalize or the
 * fallback failure branch calls Release.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.config;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.localization.controller.services;
using com.elroria.actionRTS.localization.signals;
using com.elroria.actionRTS.localization.utils;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.locale.model;
using Core.Localization;
using strange.extensions.command.impl;
using UnityEngine;
using com.elroria.ggLog;
using com.elroria.Tracking.signals;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class LocalizationInitCommand : Command
	{
		[Inject]
		public IUserPrefsService UserPrefsService { get; set; }

		[Inject]
		public LanguageLoadedSignal LanguageLoadedSignal { get; set; }

		[Inject]
		public ILocalizationService LocalizationService { get; set; }

		[Inject]
		public ILocaleModel LocaleModel { get; set; }

		[Inject]
		public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

		public override void Execute()
		{
			// Keeps the command alive across the asynchronous asset callback; it is balanced by
			// Release in InitLocalize or in the fallback failure branch.
			Retain();

			TrackClientFunnelSignal.Dispatch ("LANGUAGE_START_LOADING");

			string selectedLanguage = LocaleModel.LocaleCode;

			AssetProvider.Instance.GetAsset<TextAsset>(selectedLanguage, delegate(TextAsset languageData) {
				if(languageData == null) {
					GGLog.LogWarning("Could not load language: " + selectedLanguage + ".bytes", LogMessageType.Localization);

					// A missing asset does not end the command here; the fallback load decides
					// whether Release happens with or without initialization.
					LoadFallbackLanguage();
				} else {
					InitLocalize(languageData, selectedLanguage);

					TrackClientFunnelSignal.Dispatch ("LANGUAGE_LOADED");
				}
            });
		}

		private void InitLocalize(TextAsset languageData, string languageCode)
		{
			string languageName;
			LanguageVersion languageVersion;
			IDictionary<string, string> dict;

			Dictionary<string, string> resultDictionary = new Dictionary<string, string>();

			BinarySerializer.Deserialize(languageData.bytes, out languageName, out languageVersion, out dict);

			foreach (KeyValuePair<string, string> res in dict)
			{
				// Keys are stored lowercased, so two keys differing only in case collapse into one
				// entry, and the one enumerated later wins.
				resultDictionary [res.Key.ToLower()] = res.Value;
			}

			Core.Localization.Localize.Init(resultDictionary, languageName, languageVersion, new LocalizationFormatter());
			GGLog.Log("Localization initialized: " + languageName + ", v." + Localize.LoadedVersion.Version, LogMessageType.Localization);

			// The preference is written only when it differs, so after a fallback load the stored
			// language becomes the fallback code.
			if (UserPrefsService.Language != languageCode)
			{
				UserPrefsService.Language = languageCode;
			}

			LanguageLoadedSignal.Dispatch(languageName);
			Release();
		}

		private void LoadFallbackLanguage()
		{
			GGLog.Log("Loading fallback-language: " + LocalizationConstants.FallbackLanguageCode + ".bytes", LogMessageType.Localization);

			AssetProvider.Instance.GetAsset<TextAsset>(LocalizationConstants.FallbackLanguageCode, delegate(TextAsset languageData) {
				if (languageData == null) {
					GGLog.LogError("Could not initialize Localization Module!", LogMessageType.Localization);
					TrackClientFunnelSignal.Dispatch ("ERROR_LANGUAGE_LOADED");
					// Release without initializing Localize, so the command still ends even though
					// no language could be loaded.
					Release();
				} else {
					// The fallback code must contain '_': for example "ab_CD" gives language "ab"
					// and country "CD", but a code without '_' has no codes[1].
					string[] codes = LocalizationConstants.FallbackLanguageCode.Split('_');
					LocaleModel.LocaleCode = LocalizationConstants.FallbackLanguageCode;
					LocaleModel.CurrentLanguageCode = codes [0];
					LocaleModel.CurrentCountryCode = codes [1];

					InitLocalize(languageData, LocalizationConstants.FallbackLanguageCode);

					TrackClientFunnelSignal.Dispatch ("LANGUAGE_LOADED_FALLBACK");
				}
			});
		}

	}
}
