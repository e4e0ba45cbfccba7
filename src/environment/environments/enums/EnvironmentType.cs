/*
 * Environment kinds, with None first so it is the default value.
 */
namespace com.elroria.environment.environments.enums
{
    public enum EnvironmentType
    {
        None,

        Live,
        QaTest,

        DevelopmentUnityEditor,
        DevelopmentDevice,

        PreClient
    }
}
