/*
 * Builds a concrete path from a pattern string and IEnvironmentData values.
 */
using com.elroria.environment.path.data;

namespace com.elroria.environment.path.factory
{
    public interface IPathFactory
    {
        string Build(string pathPattern, IEnvironmentData data);
    }
}
