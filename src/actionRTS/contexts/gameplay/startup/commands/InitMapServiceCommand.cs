using com.elroria.actionRTS.contexts.gameplay.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.startup.commands
{
    /// <summary>
    /// Prepares the map service (the list of known defense layouts) before any map is loaded.
    /// </summary>
    public class InitMapServiceCommand : Command
    {
        [Inject]
        public IMapService MapService { get; set; }

        public override void Execute()
        {
            MapService.Init();
        }
    }
}
