/*
 * Confirms a support tool selection only when the service returns a model for the injected id. An
 * unknown id is dropped quietly and no signal is sent.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using System;
    using controller.signals;
    using enums;
    using main.controller.services;
    using main.model.supportTools;
    using strange.extensions.command.impl;

    public class SupportToolSelectedCommand : Command
    {
        [Inject]
        public SupportToolSelectedConfirmSignal SupportToolSelectedConfirmSignal { get; set; }

        [Inject]
        public ISupportToolService SupportToolService { get; set; }

        [Inject]
        public Int32 SupportToolId { get; set; }

        public override void Execute()
        {
            ISupportToolModel supportToolModel = SupportToolService.GetSupportToolModel(SupportToolId);

            if (supportToolModel != null)
            {
                // Dispatches the Id taken from the resolved model, not the injected SupportToolId.
                SupportToolSelectedConfirmSignal.Dispatch(supportToolModel.Id);
            }
        }
    }
}
