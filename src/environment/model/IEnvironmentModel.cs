/*
 * Contract for a registry of environment definitions keyed by EnvironmentType, plus the detected
 * environment type as a settable value.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;

namespace com.elroria.environment.model
{
    public interface IEnvironmentModel
    {
        void RegisterEnvironment(EnvironmentType environmentType, IEnvironment environmentDefinition);

        EnvironmentType DetectedEnvironment { get; set; }
        IEnvironment GetEnvironmentByType(EnvironmentType environmentType);
    }
}
