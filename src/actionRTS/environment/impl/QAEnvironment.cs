/*
 * Supplies the fixed settings of the QaTest environment as constant getters. It matches the
 * development environments except that both app ids return -1 instead of 0, and it has its own
 * path patterns.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.path.patterns;

namespace com.elroria.actionRTS.environment.impl
{
    public class QAEnvironment : IEnvironment
    {
        private IPathPatterns pathPatterns = new QaTestPathPatterns();

        /// <summary>
        /// Name is the enum member's text, "QaTest".
        /// </summary>
        public string Name { get { return Type.ToString(); } }
        public EnvironmentType Type { get { return EnvironmentType.QaTest; } }
        public byte NetworkId { get { return 72; } }
        public string InAppBillingKey { get { return "YOUR_IN_APP_BILLING_PUBLIC_KEY"; } }
        public long NanigansFacebookAppId { get { return -1; } }
        public int NanigansAppId { get { return -1; } }
        public string BundleIdentifier { get { return "com.elroria.alphaassault"; } }
        public IPathPatterns PathPatterns { get { return pathPatterns; } }
        public string CdnSubdomain { get { return "files"; } }
    }
}
