using Core.Attributes;
using Core.Commons.Modularity;
using Core.Configurations;
using UnityEngine;

namespace Core.PushNotifications
{
	public class CoreNotificationsSettings : CoreSettings<CoreNotificationsSettings>
	{
		/// <summary>
		/// Sender / project id the device registers for remote notifications with.
		/// </summary>
		public string SenderId { get; set; }
	}

	/// <summary>
	/// Provides INotificationService (and its INotificationDispatcher) over the device's
	/// notification layer; the dispatcher lives on a hidden GameObject so the device can send
	/// its answers to it.
	/// </summary>
	[CoreModule("Notifications")]
	public class CoreNotificationsModule : CoreModule
	{
		public static readonly ModuleVersion Version = new ModuleVersion(1, 3, 1, ModuleCompatibility.BAMBI);

		private GameObject host;
		private NotificationService service;

		public override void Initialize(IDependencyMapper mapper)
		{
			host = new GameObject("CoreNotifications");
			host.hideFlags = HideFlags.HideAndDontSave;
			Object.DontDestroyOnLoad(host);
			NotificationDispatcher dispatcher = host.AddComponent<NotificationDispatcher>();
			service = new NotificationService(new DeviceNotifications(), dispatcher);
			mapper.Map<INotificationService>(service);
			mapper.Map<INotificationDispatcher>(service);
		}

		public override void UnInitialize(IDependencyUnmapper unmapper)
		{
			unmapper.Unmap<INotificationService>();
			unmapper.Unmap<INotificationDispatcher>();
		}

		public override void OnApplicationPause(bool pauseStatus)
		{
			service.Pause(pauseStatus);
		}

		public override void OnDestroy()
		{
			service.Dispose();
			if (host)
				Object.Destroy(host);
		}
	}
}
