using System.IO;
using Core.Attributes;
using Core.Commons.Modularity;
using UnityEngine;

namespace Core.Tracking
{
	/// <summary>
	/// Provides ITrackingService; restores the important events of the previous run, sends on
	/// every frame's update and stores the important ones when the app goes to the background.
	/// </summary>
	[CoreModule("Tracking")]
	public class CoreTrackingModule : CoreModule
	{
		public static readonly ModuleVersion Version = new ModuleVersion(2, 0, 3, ModuleCompatibility.BAMBI);

		public const string StoreFileName = "core_tracking_events.dat";

		private TrackingService service;

		public override void Initialize(IDependencyMapper mapper)
		{
			service = new TrackingService(new TrackingCollector(), Path.Combine(Application.persistentDataPath, StoreFileName));
			service.Restore();
			mapper.Map<ITrackingService>(service);
		}

		public override void UnInitialize(IDependencyUnmapper unmapper)
		{
			unmapper.Unmap<ITrackingService>();
		}

		public override void Update()
		{
			service.Update(Time.unscaledDeltaTime);
		}

		public override void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus)
				service.SaveImportant();
		}

		public override void OnDestroy()
		{
			service.SaveImportant();
		}
	}
}
