/*
 * Installs the network, Nanigans, payment, tracking and notification core modules and waits until
 * they are ready. When Modularity is not yet initialized, Execute retains the command, installs
 * each module in order and registers OnModulesInstalled as the ready callback, which releases the
 * command. If Modularity is already initialized, the command returns at once without retaining and
 * installs nothing.
 */
using Core.Modularity;
using com.elroria.environment.environments;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands.core
{
    public class CoreModulesInitCommand : Command
    {
        [Inject]
        public IEnvironment Environment { get; set; }

        public override void Execute()
        {
            // This guard keeps the modules from being installed a second time when this command
            // runs again.
            if (!Modularity.Initialized)
            {
                Retain();
                
                InstallNetworkModule();
                InstallNanigansModule();
                InstallPaymentModule();
                InstallTrackingModule();
                InstallNotificationsModule();
                
                // Release happens only in this callback, so the command stays retained until
                // Modularity reports ready.
                Modularity.AddOnReadyCallback(OnModulesInstalled);
            }
        }
        
        private void EnableCoreLogging()
        {
            Core.Logging.LoggingModuleInstaller.Instance.AddUnity("%logger - %message").Install();
        }

        private void InstallNetworkModule()
        {
            Core.Net.ConnectionSettings.Reachability = new Core.Net.UnityInternetReachabilityProvider();
            Core.Net.ConnectionSettings.DefaultBufferSize = 65536; // 64kb
            Modularity.InstallModule<Core.Net.CoreNetworkModule>();
        }

        private void InstallNanigansModule()
        {
            Modularity.InstallModule<Core.Nanigans.CoreNanigansModule>();

            Core.Nanigans.CoreNanigansSettings projectNanigansSettings = Core.Nanigans.CoreNanigansSettings.Instance;
            // Appending an empty string turns the app ID into a string.
            projectNanigansSettings.FacebookAppId = Environment.NanigansFacebookAppId + "";
            projectNanigansSettings.NanigansAppId =  Environment.NanigansAppId;
        }

        private void InstallPaymentModule()
        {
            // Payment Network settings
            Core.Payment.NetworkSettings paymentNetworkSettings = new Core.Payment.NetworkSettings();
            paymentNetworkSettings.SetPPLPackageName(Environment.BundleIdentifier);
            paymentNetworkSettings.SetPPLParserType<utils.HardCurrencyPackageParser>();
            paymentNetworkSettings.SetOTL(1014);
            paymentNetworkSettings.SetFTA(1015);
            paymentNetworkSettings.SetVPP(1013);
            paymentNetworkSettings.SetPPL(1012);

            // The module is installed first and only then given the settings object built above.
            Core.Payment.CorePaymentModule paymentModule = Modularity.InstallModule<Core.Payment.CorePaymentModule>();
            paymentModule.SetNetworkSettings(paymentNetworkSettings);
        }
        
        private void InstallTrackingModule()
        {
            Modularity.InstallModule<Core.Tracking.CoreTrackingModule>();
        }

        private void InstallNotificationsModule()
        {
            Modularity.InstallModule<Core.PushNotifications.CoreNotificationsModule>();
        }

        private void OnModulesInstalled()
        {
            Release();
        }
    }
}
