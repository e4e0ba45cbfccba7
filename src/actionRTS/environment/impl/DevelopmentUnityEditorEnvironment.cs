/*
 * Supplies the fixed settings of the DevelopmentUnityEditor environment as constant getters. Apart
 * from its type and path patterns, it returns the same values as DevelopmentDeviceEnvironment,
 * including the "files" CDN subdomain.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.path.patterns;

namespace com.elroria.actionRTS.environment.impl
{
    public class DevelopmentUnityEditorEnvironment : IEnvironment
    {
        private IPathPatterns pathPatterns = new DevelopmentUnityEditorPathPatterns();

        /// <summary>
        /// Name is the enum member's text, "DevelopmentUnityEditor", so renaming the enum member
        /// changes it.
        /// </summary>
        public string Name { get { return Type.ToString(); } }
        public EnvironmentType Type { get { return EnvironmentType.DevelopmentUnityEditor; } }
        public byte NetworkId { get { return 72; } }
        public string InAppBillingKey { get { return "YOUR_IN_APP_BILLING_PUBLIC_KEY"; } }
        public long NanigansFacebookAppId { get { return 0L; } }
        public int NanigansAppId { get { return 0; } }
        public string BundleIdentifier { get { return "com.elroria.alphaassault"; } }
        public IPathPatterns PathPatterns { get { return pathPatterns; } }
        public string CdnSubdomain { get { return "files"; } }
    }
}
