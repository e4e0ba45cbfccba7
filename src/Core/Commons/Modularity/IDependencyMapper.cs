/*
 * Registers an instance under type T; the second overload also takes an object mappingName so that
 * one type can have more than one mapping.
 */
namespace Core.Commons.Modularity
{
	public interface IDependencyMapper
	{
		void Map<T>(object instance);

		void Map<T>(object instance, object mappingName);
	}
}
