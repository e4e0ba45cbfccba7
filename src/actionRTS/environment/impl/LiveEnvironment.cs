/*
 * Supplies the fixed settings of the Live environment as constant getters. It shares the network
 * id, billing key and bundle identifier with the development environments, but uses its own path
 * patterns and the "media" CDN subdomain.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.path.patterns;

namespace com.elroria.actionRTS.environment.impl
{
    public class LiveEnvironment : IEnvironment
    {
        private IPathPatterns pathPatterns = new LivePathPatterns();

        /// <summary>
        /// Name is the enum member's text, "Live".
        /// </summary>
        public string Name { get { return Type.ToString(); } }
        public EnvironmentType Type { get { return EnvironmentType.Live; } }
        public byte NetworkId { get { return 72; } }
        public string InAppBillingKey { get { return "YOUR_IN_APP_BILLING_PUBLIC_KEY"; } }
        public long NanigansFacebookAppId { get { return 0L; } }
        public int NanigansAppId { get { return 0; } }
        public string BundleIdentifier { get { return "com.elroria.alphaassault"; } }
        public IPathPatterns PathPatterns { get { return pathPatterns; } }
        public string CdnSubdomain { get { return "media"; } }
    }
}
