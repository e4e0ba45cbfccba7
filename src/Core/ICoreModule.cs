/*
 * Module lifecycle contract: Initialize receives a mapper, ResolveModuleDependencies a provider
 * and UnInitialize an unmapper, so each step can only map, look up or remove. It also carries
 * Unity-style update, destroy and pause callbacks and a settable object Name.
 */
using Core.Commons.Modularity;

namespace Core
{
	public interface ICoreModule
	{
		void Initialize(IDependencyMapper mapper);

		void ResolveModuleDependencies(IDependencyProvider provider);

		void UnInitialize(IDependencyUnmapper unmapper);

		void Update();

		void OnDestroy();

		void OnApplicationPause(bool pauseStatus);

		object Name { get; set; }
	}
}
