/*
 * Answers a player base info request by dispatching the injected PlayerBaseModel on the confirm
 * signal.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GetPlayerBaseInfoCommand : Command
	{
        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public PlayerBaseModel PlayerBaseModel { get; set; }

        [Inject]
        public GetPlayerBaseInfoConfirmSignal GetPlayerBaseInfoConfirmSignal { get; set; }
        
        public GetPlayerBaseInfoCommand()
        {

        }

        public override void Execute()
        {
            // The model instance itself is dispatched rather than a VO built from it, so listeners
            // get the same object that was injected here.
            GetPlayerBaseInfoConfirmSignal.Dispatch(PlayerBaseModel);
        }
	}
}
