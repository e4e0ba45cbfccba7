/*
 * Sets up session counters from user prefs: it advances the stored session ID on first load,
 * copies it into the session model, flags the first session after a build version change and then
 * saves the current build version.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class SessionModelInitCommand : Command
	{
		[Inject]
		public ISessionModelModifier SessionModel { get; set; }
		[Inject]
		public IUserPrefsService UserPrefsService { get; set; }

		public override void Execute()
		{
			// Only the first load advances the counter, so reloading the context keeps the same
			// session ID.
			if (StaticSessionModel.IsLoadedForTheFirstTime)
				UserPrefsService.SessionID = UserPrefsService.SessionID + 1;
			
			SessionModel.SessionId = UserPrefsService.SessionID;
			
			string lastSavedVersion = UserPrefsService.Version;
			// The flag is OR-ed in and stays true once set; a null or empty stored version leaves
			// it unchanged, while a stored version different from the constant sets it.
			StaticSessionModel.IsFirstSessionAfterUpdate |= !string.IsNullOrEmpty(lastSavedVersion) && lastSavedVersion != CONSTANTS.BUILD_VERSION_INT;
			UserPrefsService.Version = CONSTANTS.BUILD_VERSION_INT;

			GGLog.Log("Session " + SessionModel.SessionId + ", isFirst: " + SessionModel.IsFirstSession + ", isFirstAfterUpdate: " + StaticSessionModel.IsFirstSessionAfterUpdate, LogMessageType.Tracking);
		}

		private static class CONSTANTS
		{
            public const string BUILD_VERSION_INT = "1007000";
        }
	}
}
