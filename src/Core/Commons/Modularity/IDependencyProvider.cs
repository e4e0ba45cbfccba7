/*
 * Looks up a mapped value by type T; the second overload adds the same kind of object mappingName
 * used when mapping.
 */
namespace Core.Commons.Modularity
{
	public interface IDependencyProvider
	{
		T Get<T>();

		T Get<T>(object mappingName);
	}
}
