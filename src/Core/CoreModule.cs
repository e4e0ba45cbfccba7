using Core.Commons.Modularity;

namespace Core
{
	/// <summary>
	/// Convenience base for modules: every hook is a no-op that a module overrides as needed.
	/// </summary>
	public abstract class CoreModule : ICoreModule
	{
		public object Name { get; set; }

		public virtual void Initialize(IDependencyMapper mapper)
		{
		}

		public virtual void ResolveModuleDependencies(IDependencyProvider provider)
		{
		}

		public virtual void UnInitialize(IDependencyUnmapper unmapper)
		{
		}

		public virtual void Update()
		{
		}

		public virtual void OnDestroy()
		{
		}

		public virtual void OnApplicationPause(bool pauseStatus)
		{
		}
	}

	/// <summary>
	/// Implemented by modules that finish their start-up after dependency resolution (loading
	/// files, waiting for a device answer). Modularity reports ready only when all of them are.
	/// </summary>
	public interface IModuleReadiness
	{
		bool IsReady { get; }
	}
}
