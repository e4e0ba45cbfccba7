/*
 * Turns a path pattern into a concrete path for the Environment that is set.
 */
using com.elroria.environment.environments;

namespace com.elroria.environment.path.model
{
    public interface IEnvironmentPathModel
    {
        string ConvertPatternToPath(string pathPattern);

        IEnvironment Environment { get; set; }
    }
}
