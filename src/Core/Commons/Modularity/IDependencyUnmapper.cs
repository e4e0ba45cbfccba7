/*
 * Removes a mapping for type T; the overload with an object mappingName targets a mapping made
 * with a name.
 */
namespace Core.Commons.Modularity
{
	public interface IDependencyUnmapper
	{
		void Unmap<T>();

		void Unmap<T>(object mappingName);
	}
}
