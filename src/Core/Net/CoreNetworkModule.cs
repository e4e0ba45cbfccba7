/*
 * Creates one SocketService, registers it as ISocketService, and passes each engine frame's delta
 * time to its OnFrameUpdate pump.
 */
using Core.Attributes;
using Core.Commons.Modularity;
using UnityEngine;

namespace Core.Net
{
	/// <summary>
	/// Provides the game socket as ISocketService and pumps it on every engine frame.
	/// </summary>
	[CoreModule("Network")]
	public class CoreNetworkModule : CoreModule
	{
		public static readonly ModuleVersion Version = new ModuleVersion(2, 1, 0, ModuleCompatibility.BAMBI);

		private SocketService socketService;

		public override void Initialize(IDependencyMapper mapper)
		{
			socketService = new SocketService();
			mapper.Map<ISocketService>(socketService);
		}

		public override void UnInitialize(IDependencyUnmapper unmapper)
		{
			unmapper.Unmap<ISocketService>();
		}

		public override void Update()
		{
			if (socketService != null)
				socketService.OnFrameUpdate(Time.deltaTime);
		}

		public override void OnDestroy()
		{
			// The null checks cover Update and OnDestroy running before Initialize. Clearing the
			// field stops later frames from pumping a disposed service.
			if (socketService != null)
				socketService.Dispose();
			socketService = null;
		}
	}
}
