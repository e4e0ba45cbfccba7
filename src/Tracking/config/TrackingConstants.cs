/*
 * Holds fixed tracking settings and maps scene values to the labels that tracking events report.
 * GetSceneName looks up the label and turns the start scene into RESTART once the session has
 * already loaded. It falls back to UNKNOWN for scenes missing from the map.
 */
namespace com.elroria.Tracking.config
{
	using com.elroria.actionRTS.contexts.main.enums;
	using com.elroria.actionRTS.contexts.main.model;

	using System.Collections.Generic;

	public static class TrackingConstants
	{
		public const int ClientFunnelEventID = 142;
		public const int DefaultInt = 0;
		public const string DefaultString = "";
		public const float	PlayTimeTrackingIntervalBelowTenMinutes	= 60.0f;
		public const float	PlayTimeTrackingIntervalAboveTenMinutes	= 300.0f;
		public const int	PlayTimeTrackingMaxMinutes				= 45;
		public const float FPSMeasurementOffset = 2.0f;
		public const float FPSMeasurementDuration = 3.0f;
		public const string SessionNameFirst = "FIRST_SESSION";
		public const string SessionNameFirstAfterUpdate = "FIRST_SESSION_AFTER_UPDATE";
		public const string SessionNameRegular = "REGULAR_SESSION";

		/// <summary>
		/// Each scene value maps to one fixed label, and SceneEnum.None stands for the start scene.
		/// </summary>
		private static readonly Dictionary<SceneEnum, string> sceneNames = new Dictionary<SceneEnum, string> {
			{ SceneEnum.BaseManagement, 	"BASE" },
			{ SceneEnum.Gameplay, 			"COMBAT" },
			{ SceneEnum.SagaMap, 			"SAGAMAP" },
			{ SceneEnum.None, 				"START" },
			{ SceneEnum.Reset, 				"FULL_RELOAD" },
			{ SceneEnum.Defense,			"DEFENSE" },
			};

		public static string GetSceneName(SceneEnum scene)
		{
			string sceneName;
			// For a scene missing from the map, TryGetValue leaves sceneName null, and the return
			// line turns that null into UNKNOWN.
			sceneNames.TryGetValue(scene, out sceneName);
			if (sceneName == "START")
			{
				// When StaticSessionModel.IsLoadedForTheFirstTime is false, a START lookup is
				// reported as RESTART instead.
				if (!StaticSessionModel.IsLoadedForTheFirstTime)
				{
					sceneName = "RESTART";
				}
			}
			return sceneName ?? "UNKNOWN";
		}
	}
}
