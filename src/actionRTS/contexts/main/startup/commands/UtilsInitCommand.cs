/*
 * Registers the device-info console commands, handing them the injected device info model; Execute
 * does nothing else and finishes synchronously.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.deviceInfo.console;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    public class UtilsInitCommand : Command
    {
        [Inject]
        public IDeviceInfoModel DeviceInfoModel { get; set; }

        public override void Execute()
        {
            RegisterConsoleCommands();
        }

        private void RegisterConsoleCommands()
        {
            DeviceInfoConsoleCommands.Register(DeviceInfoModel);
        }
    }
}
