/*
 * Wires a PaymentService into the module system. Initialize builds it over the device store and
 * maps it under both payment interfaces, ResolveModuleDependencies then hands it the socket
 * service, and the frame, pause and destroy hooks are passed on to it.
 */
using Core.Attributes;
using Core.Commons.Modularity;
using Core.Net;

namespace Core.Payment
{
	/// <summary>
	/// Provides IPaymentService over the device store; it needs the network module's socket.
	/// </summary>
	[CoreModule("Payment")]
	public class CorePaymentModule : CoreModule
	{
		public static readonly ModuleVersion Version = new ModuleVersion(3, 0, 2, ModuleCompatibility.BAMBI);

		private PaymentService service;

		/// <summary>
		/// Works only after Initialize, because service is null until then.
		/// </summary>
		public void SetNetworkSettings(NetworkSettings settings)
		{
			service.NetworkSettings = settings;
		}

		public override void Initialize(IDependencyMapper mapper)
		{
			service = new PaymentService(new DeviceStore());
			mapper.Map<IPaymentService>(service);
			mapper.Map<IPaymentServiceInternal>(service);
		}

		public override void ResolveModuleDependencies(IDependencyProvider provider)
		{
			service.SetSocket(provider.Get<ISocketService>());
		}

		public override void UnInitialize(IDependencyUnmapper unmapper)
		{
			unmapper.Unmap<IPaymentService>();
			unmapper.Unmap<IPaymentServiceInternal>();
		}

		public override void Update()
		{
			service.Update();
		}

		public override void OnApplicationPause(bool pauseStatus)
		{
			service.Pause(pauseStatus);
		}

		public override void OnDestroy()
		{
			service.Dispose();
		}
	}
}
