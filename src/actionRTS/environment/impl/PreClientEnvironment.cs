/*
 * Supplies the fixed settings of the PreClient environment as constant getters. It is the only
 * environment here with network id 77 and with its own billing key and bundle identifier. Like
 * Live, it uses the "media" CDN subdomain.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.path.patterns;

namespace com.elroria.actionRTS.environment.impl
{
    public class PreClientEnvironment : IEnvironment
    {
        private IPathPatterns pathPatterns = new PreclientPathPatterns();

        /// <summary>
        /// Name is the enum member's text, "PreClient".
        /// </summary>
        public string Name { get { return Type.ToString(); } }
        public EnvironmentType Type { get { return EnvironmentType.PreClient; } }
        public byte NetworkId { get { return 77; } }
        public string InAppBillingKey { get { return "YOUR_PRECLIENT_IN_APP_BILLING_PUBLIC_KEY"; } }
        public long NanigansFacebookAppId { get { return 0L; } }
        public int NanigansAppId { get { return 0; } }
        public string BundleIdentifier { get { return "com.elroria.alphaassault.polska"; } }
        public IPathPatterns PathPatterns { get { return pathPatterns; } }
        public string CdnSubdomain { get { return "media"; } }
    }
}
