/*
 * Takes a snapshot of the player's steel, fuel and hard currency, plus the steel and fuel caps,
 * from IResourcesService and broadcasts it on ResourcesChangedSignal as one ResourcesChangedVO.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class ResourcesChangedProxyCommand : Command
    {
        [Inject]
        public ResourcesChangedSignal ResourcesChangedSignal { get; set; }

        [Inject]
        public IResourcesService ResourcesService { get; set; }

        public override void Execute()
        {
            // The arguments are positional in this order: steel, fuel, hard currency, max steel,
            // max fuel.
            ResourcesChangedVO vo = new ResourcesChangedVO(ResourcesService.GetPlayerSteelAmount(), ResourcesService.GetPlayerFuelAmount(),
                ResourcesService.GetPlayerHardCurrencyAmount(), ResourcesService.GetPlayerMaxSteelAmount(), ResourcesService.GetPlayerMaxFuelAmount());            
            ResourcesChangedSignal.Dispatch(vo);
        }
    }
}
