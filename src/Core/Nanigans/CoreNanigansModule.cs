using Core.Attributes;
using Core.Commons.Modularity;

namespace Core.Nanigans
{
	/// <summary>
	/// Provides INanigansService; the game calls Init once its settings are filled in.
	/// </summary>
	[CoreModule("Nanigans")]
	public class CoreNanigansModule : CoreModule
	{
		public static readonly ModuleVersion Version = new ModuleVersion(1, 1, 0, ModuleCompatibility.BAMBI);

		private NanigansService service;

		public override void Initialize(IDependencyMapper mapper)
		{
			service = new NanigansService(new NanigansSdk());
			mapper.Map<INanigansService>(service);
		}

		public override void UnInitialize(IDependencyUnmapper unmapper)
		{
			unmapper.Unmap<INanigansService>();
		}

		public override void OnDestroy()
		{
			service.Dispose();
		}
	}
}
