/*
 * Forwards a completed player registration to the registration tracking signal.
 */
using com.elroria.network.vos;
using com.elroria.actionRTS.nanigans.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands.dallaBex
{
    public class TrackClientRegisteredCommand : Command
    {
		[Inject] public TrackNanigansRegistrationSignal TrackNanigansRegistrationSignal { get; set; }

        [Inject] public NetworkRegisterPlayerConfirmVO vo { get; set; }


        public override void Execute()
        {
            // The dispatch carries no payload, so listeners get no details from the confirmation.
            TrackNanigansRegistrationSignal.Dispatch();
        }
    }
}
