/*
 * Settable user preferences: language, account and session ids, app version, toggles for sound,
 * music and action camera, asset bundle caching state, Google Play connection, and total gameplay
 * time and last save time in ticks, plus an Init method.
 */
namespace com.elroria.actionRTS.contexts.main.services
{
	public interface IUserPrefsService
	{
		string Language { get; set; }
		string AccountID { get; set; }
		int SessionID { get; set; }
		string Version { get; set; }
		bool IsSoundOff { get; set; }
		bool IsMusicOff { get; set; }
		bool IsActionCameraOff { get; set; }
		void Init();
		bool IsAssetBundleCachedAfterInstall { get; set; }
		string LastAppVersionWhenBundlesWereCached { get; set; }
		bool IsPlayerConnectedToGooglePlayService { get; set; }
		long TotalGameplayTimeTicks { get; set; }
        long LastGameSaveTimeTicks { get; set; }
    }
}
