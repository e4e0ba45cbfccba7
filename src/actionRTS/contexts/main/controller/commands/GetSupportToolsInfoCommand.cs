/*
 * Answers a support tools request by wrapping the support tool service's full list in a
 * SupportToolsInfoVO and dispatching it on the confirm signal.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GetSupportToolsInfoCommand : Command
	{
        [Inject]
        public ISupportToolService SupportToolService { get; set; }

        [Inject]
        public GetSupportToolsInfoConfirmSignal GetSupportToolsInfoConfirmSignal { get; set; }
        
        public GetSupportToolsInfoCommand()
        {

        }

        public override void Execute()
        {
            // SupportTools is set directly to what GetAllSupportTools returns, with no filtering.
            GetSupportToolsInfoConfirmSignal.Dispatch(new SupportToolsInfoVO()
            {
                SupportTools = SupportToolService.GetAllSupportTools()
            });
        }
	}
}
