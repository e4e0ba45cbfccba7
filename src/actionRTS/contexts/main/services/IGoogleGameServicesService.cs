/*
 * Wraps Google Play Games features behind callbacks: initialization, user authentication,
 * achievements, saved games and sign-out. The authentication callback supplies an
 * ISavedGameMetadata, the same type RestoreSavedGame takes. Two settable flags track whether
 * authentication or the achievements UI is in progress.
 */
using GooglePlayGames.BasicApi.SavedGame;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

namespace com.elroria.actionRTS.contexts.main.services
{
	public interface IGoogleGameServicesService
	{
		void Init();
		bool IsPlayerAuthenticated();
		bool IsServiceInitialised();
		void AuthenticateUser(UnityAction<bool, ISavedGameMetadata> OnUserAuthenticated);
		void SetAchievementProgress(string achievementId, float progressAmount, UnityAction<bool> OnAchievementProgressSet);
		void LoadAchievements(Action<IAchievement[]> OnLoadAchievements);
		void ShowAchievementsUI();
        void ShowSaveGamesUI();
		/// <summary>
		/// The callback defaults to null, so a save can be requested without passing one.
		/// </summary>
		void SavePlayerGame(UnityAction<bool> OnGameSaved = null);
		void SignOutUser();
		void RestoreSavedGame(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata savedGameMetadata, UnityAction<bool> OnSavedGameRestored);
		bool IsPlayerAuthenticationInProgress { get; set; }
		bool IsAchievementsUIDisplayInProgress { get; set; }
	}
}
