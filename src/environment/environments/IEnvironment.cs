/*
 * Contract for one environment's settings: its type, name, network ID, billing and app IDs, bundle
 * identifier, path patterns and CDN subdomain.
 */
using com.elroria.environment.environments.enums;
using com.elroria.environment.path.patterns;

namespace com.elroria.environment.environments
{
    public interface IEnvironment
    {
        EnvironmentType Type { get; }
        string Name { get; }
        byte NetworkId { get; }
        string InAppBillingKey { get; }
        long NanigansFacebookAppId { get; }
        int NanigansAppId { get; }
        string BundleIdentifier { get; }

        IPathPatterns PathPatterns { get; }
        string CdnSubdomain { get; }
    }
}
