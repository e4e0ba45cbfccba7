/*
 * Installs, initializes and uninstalls ICoreModule types, each optionally under an object module
 * name. InitializeAll takes no type or name, unlike the per-module InitializeModule overloads.
 */
namespace Core.Commons.Modularity
{
	public interface IModuleManager
	{
		/// <summary>
		/// Install returns the module typed as T, so callers can use it without a cast.
		/// </summary>
		T Install<T>() where T : ICoreModule;

		T Install<T>(object moduleName) where T : ICoreModule;

		void Uninstall<T>() where T : ICoreModule;

		void Uninstall<T>(object moduleName) where T : ICoreModule;

		void InitializeModule<T>() where T : ICoreModule;

		void InitializeModule<T>(object moduleName) where T : ICoreModule;

		void InitializeAll();
	}
}
