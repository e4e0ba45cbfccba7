/*
 * Signs the player out of Google Play Games and then confirms the sign-out on
 * GoogleGameServiceSignOutConfirmSignal.
 */
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class GoogleGameServiceSignOutCommand : Command
    {
        [Inject]
        public IGoogleGameServicesService GoogleGameServicesService { get; set; }

        [Inject]
        public GoogleGameServiceSignOutConfirmSignal SignOutConfirmSignal { get; set; }
        
        public override void Execute()
        {
            GoogleGameServicesService.SignOutUser();
            // The value is always true and is sent as soon as SignOutUser returns, not from any
            // callback.
            SignOutConfirmSignal.Dispatch(true);
        }
    }
}
